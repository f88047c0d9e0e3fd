/*
 * Static geometry helpers: a point-in-polygon test, segment crossing tests, a sideways offset and
 * a winding check. The Vector3 polygon and winding code works on the XZ plane by dropping y. The
 * two CheckSegmentsCrossnew overloads hand the closest-point and projection work to MathFunctions.
 * They differ only in whether the squared tolerance is fixed or passed in. CheckSegmentsCross
 * solves for the closest points on its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class TGMath
{

    public enum Side
    {
        Left,
        Right
    };

    /// <summary>
    /// Even-odd ray casting counts how many edges lie left of the point at its height, and an odd
    /// count means inside. j trails i, so each pass tests edge (j, i), starting with the closing
    /// edge from the last vertex back to the first.
    /// </summary>
    public static bool PointInPolygon(Vector2 point, Vector2[] polygon)
    {
        int i, j = polygon.Length - 1;
        bool oddNodes= false;

        for (i = 0; i < polygon.Length; i++) {
            // An edge counts only when it straddles the point's y, with one end strictly below and
            // the other at or above, so its two y values always differ and the division below
            // never divides by zero.
            if (polygon[i].y < point.y && polygon[j].y >= point.y
            ||  polygon[j].y < point.y && polygon[i].y >= point.y) {
                // This is the edge's x at the point's height; an edge crossing left of the point
                // flips the parity.
                if (polygon[i].x + (point.y - polygon[i].y) / (polygon[j].y - polygon[i].y) * (polygon[j].x - polygon[i].x) < point.x) {
                    oddNodes = !oddNodes;
                }
            }
            j = i;
        }
        
        return oddNodes;
    }
    
    public static bool PointInPolygon(Vector3 point, Vector3[] polygon)
    {
        Vector2 point2D = new Vector2(point.x,point.z);
        Vector2[] polygon2D = new Vector2[polygon.Length];
        for(int i=0;i<polygon.Length;i++){
            polygon2D[i] = new Vector2(polygon[i].x,polygon[i].z);
        }
        return PointInPolygon(point2D,polygon2D);
    }
     /// <summary>
     /// Returns true when the two infinite lines pass within 0.01 units of each other (0.0001
     /// squared) and the meeting point lies on both segments. closestPointLine1 is filled in even
     /// when the result is false.
     /// </summary>
     public static bool CheckSegmentsCrossnew(Vector3 linePoint1Start, Vector3 linePoint1End, Vector3 linePoint2Start, Vector3 linePoint2End, out Vector3 closestPointLine1)
    {
        Vector3 dir1 = linePoint1End - linePoint1Start;
        Vector3 dir2 = linePoint2End - linePoint2Start;
 
        Vector3 closestPointLine2;
        MathFunctions.ClosestPointsOnTwoLines(out closestPointLine1, out closestPointLine2, linePoint1Start, dir1, linePoint2Start, dir2);
 
        if((closestPointLine1 - closestPointLine2).sqrMagnitude > 0.0001f) return false;
 
        Vector3 tmp = MathFunctions.ProjectPointOnLineSegment(linePoint1Start, linePoint1End, closestPointLine1);
        // The code treats a projection that moves the point by more than the tolerance as a point
        // lying outside segment 1; the next check does the same for segment 2.
        if ((tmp - closestPointLine1).sqrMagnitude > 0.0001f) return false;
 
        tmp = MathFunctions.ProjectPointOnLineSegment(linePoint2Start, linePoint2End, closestPointLine1);
        if ((tmp - closestPointLine1).sqrMagnitude > 0.0001f) return false;
 
        return true;
}

    public static bool CheckSegmentsCross(Vector3 linePoint1, Vector3 linePoint1b, Vector3 linePoint2, Vector3 linePoint2b, out Vector3 closestPointLine1)
    {

        Vector3 lineVec1 = linePoint1b - linePoint1;
        Vector3 lineVec2 = linePoint2b - linePoint2;

        closestPointLine1 = Vector3.zero;

        float a = Vector3.Dot(lineVec1, lineVec1);
        float b = Vector3.Dot(lineVec1, lineVec2);
        float e = Vector3.Dot(lineVec2, lineVec2);

        // d is |v1|²|v2|² minus (v1·v2)². It is zero exactly when the directions are parallel or
        // either segment has zero length.
        float d = a * e - b * b;

        //lines are not parallel
        if (d != 0.0f)
        {

            Vector3 r = linePoint1 - linePoint2;

            float c = Vector3.Dot(lineVec1, r);
            float f = Vector3.Dot(lineVec2, r);

            float s = (b * f - c * e) / d;
            closestPointLine1 = linePoint1 + lineVec1 * s;
            float t = (a * f - b * c) / d;
            // Lines whose closest points lie more than 0.01 units apart are skew and do not cross.
            if ((closestPointLine1 - (linePoint2 + lineVec2 * t)).sqrMagnitude > 0.0001f) return false;

            Vector3 l1ps = linePoint1;
            Vector3 l1pe = linePoint1b;
            Vector3 l2ps = linePoint2;
            Vector3 l2pe = linePoint2b;

            float l1 = Vector3.Distance(l1ps, l1pe);
            float l2 = Vector3.Distance(l2ps, l2pe);

            float CPl1Start = Vector3.Distance(l1ps, closestPointLine1);
            float CPl1End = Vector3.Distance(l1pe, closestPointLine1);
            float l2Start_CP = Vector3.Distance(l2ps, closestPointLine1);
            float l2End_CP = Vector3.Distance(l2pe, closestPointLine1);


            // The point counts as inside a segment only when it is closer than the segment's
            // length to both ends. A meeting exactly at an endpoint makes one distance equal the
            // length, so it returns false.
            if (CPl1Start < l1 && CPl1End < l1 && l2Start_CP < l2 && l2End_CP < l2)
            { return true; }
            else { return false;  }
        }
        else
        {
            return false;  
        }
    }

/// <summary>
/// Takes the vector from start to the midpoint of start-end, rotates it by 90 degrees and adds it
/// to start. Example: start (0,0), end (2,0) gives about (0,1) for Left and (0,-1) for Right.
/// </summary>
public static Vector2 MoveVectorSideways(Vector2 start, Vector2 end, Side side)
    {
        float radians;
        if (side == Side.Left)
        {
            radians = Mathf.PI / 2;
        }
        else
        {
            radians = -Mathf.PI / 2;
        }
        float sin = Mathf.Sin(radians);
        float cos = Mathf.Cos(radians); ;
        Vector2 temp = Vector2.MoveTowards(start, end, Vector2.Distance(start, end) / 2f) - start;
        return new Vector2(start.x + (cos * (temp.x) - sin * (temp.y)), start.y + (sin * (temp.x) + cos * (temp.y)));

    }

    /// <summary>
    /// Shoelace-style signed sum over the closed XZ outline, with the first point appended as the
    /// closing vertex. Example: (0,0),(1,0),(1,1),(0,1) sums to -1 and returns false; the reverse
    /// order sums to 1 and returns true.
    /// </summary>
    static bool IsPolygonClockwise(List<Vector3> Points)
    {
        int nPoints = Points.Count;
        Vector2[] newPoints = new Vector2[nPoints + 1];
        for (int i = 0; i < Points.Count; i++)
        {
            newPoints[i] = new Vector2(Points[i].x, Points[i].z);
        }
        newPoints[nPoints] = new Vector2(Points[0].x, Points[0].z);

        float sum = 0.0f;
        for (int i = 0; i < nPoints; i++)
        {
            sum += (newPoints[i + 1].x - newPoints[i].x) * (newPoints[i + 1].y + newPoints[i].y) / 2.0f;
        }

        return (sum > 0.0f);
    }
    /// <summary>
    /// Same test as the fixed-tolerance overload, but precision is compared against squared
    /// distances: 0.0001 allows a 0.01-unit gap and 0.01 allows a 0.1-unit gap.
    /// </summary>
    public static bool CheckSegmentsCrossnew(Vector3 linePoint1Start, Vector3 linePoint1End, Vector3 linePoint2Start, Vector3 linePoint2End, out Vector3 closestPointLine1, float precision = 0.0001f)
    {
        Vector3 dir1 = linePoint1End - linePoint1Start;
        Vector3 dir2 = linePoint2End - linePoint2Start;

        Vector3 closestPointLine2;
        MathFunctions.ClosestPointsOnTwoLines(out closestPointLine1, out closestPointLine2, linePoint1Start, dir1, linePoint2Start, dir2);

        if ((closestPointLine1 - closestPointLine2).sqrMagnitude > precision) return false;

        Vector3 tmp = MathFunctions.ProjectPointOnLineSegment(linePoint1Start, linePoint1End, closestPointLine1);
        if ((tmp - closestPointLine1).sqrMagnitude > precision) return false;

        tmp = MathFunctions.ProjectPointOnLineSegment(linePoint2Start, linePoint2End, closestPointLine1);
        if ((tmp - closestPointLine1).sqrMagnitude > precision) return false;

        return true;
    }
}
