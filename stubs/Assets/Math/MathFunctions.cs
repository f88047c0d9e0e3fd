// Stand-in for the MathFunctions geometry helper script: closest points of two lines, and a point projected onto a segment.
using UnityEngine;

public static class MathFunctions
{
	/// <summary>
	/// The closest points of two lines, each given by a point and a direction. Returns false when
	/// the lines are parallel; then closestPointLine1 is linePoint1 and closestPointLine2 its
	/// projection onto line 2, so the two lie apart by the lines' distance (0 when they are one
	/// line).
	/// </summary>
	public static bool ClosestPointsOnTwoLines(out Vector3 closestPointLine1, out Vector3 closestPointLine2, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
	{
		// Worked in double: a * e - b * b cancels badly in float when the lines are nearly parallel.
		double a = Dot(lineVec1, lineVec1);
		double b = Dot(lineVec1, lineVec2);
		double e = Dot(lineVec2, lineVec2);
		double d = a * e - b * b;
		Vector3 r = linePoint1 - linePoint2;
		double c = Dot(lineVec1, r);
		double f = Dot(lineVec2, r);

		if (d <= 1e-12 * a * e)
		{
			closestPointLine1 = linePoint1;
			closestPointLine2 = e > 0.0 ? linePoint2 + lineVec2 * (float)(f / e) : linePoint2;
			return false;
		}

		// Minimising |linePoint1 + s lineVec1 - (linePoint2 + t lineVec2)| over s and t.
		double s = (b * f - c * e) / d;
		double t = (a * f - b * c) / d;
		closestPointLine1 = linePoint1 + lineVec1 * (float)s;
		closestPointLine2 = linePoint2 + lineVec2 * (float)t;
		return true;
	}

	static double Dot(Vector3 u, Vector3 v)
	{
		return (double)u.x * v.x + (double)u.y * v.y + (double)u.z * v.z;
	}

	/// <summary>The point of the segment linePoint1..linePoint2 nearest to point.</summary>
	public static Vector3 ProjectPointOnLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
	{
		Vector3 segment = linePoint2 - linePoint1;
		float lengthSquared = Vector3.Dot(segment, segment);
		if (lengthSquared <= 0f)
		{
			return linePoint1;
		}
		float t = Mathf.Clamp01(Vector3.Dot(point - linePoint1, segment) / lengthSquared);
		return linePoint1 + segment * t;
	}
}
