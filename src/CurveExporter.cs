/*
 * Holds an inspector-editable array of animation curves and has no behaviour of its own.
 */
using UnityEngine;

public class CurveExporter : MonoBehaviour 
{
public AnimationCurve[] curves; 
}
