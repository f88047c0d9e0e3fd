/*
 * Holds inspector settings for a debug area: visibility, area size and control size.
 */
using UnityEngine;

public class TGDebugHudControl : MonoBehaviour {

    public bool show;

    public Vector2 areaSize;

    public int controlsSize;

}
