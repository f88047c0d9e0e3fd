/*
 * Hides the pilot model by scaling it to zero and restores the scale saved in Start. Static
 * methods act on the instance that started last.
 */
using UnityEngine;

public class TGHidePilot : MonoBehaviour
{

    static TGHidePilot instance = null;
    /// <summary>
    /// Records the requested state even before an instance exists, but no scale is applied then.
    /// </summary>
    public static bool isHidden = false;

    private Vector3 firstScale;
    // Use this for initialization
    void Start()
    {
        instance = this;
        firstScale = transform.localScale;
    }

    public static void hidePilot(bool hide)
    {
        isHidden = hide;
        if (instance == null)
        {
            return;
        }
        if ( hide )
        {
            instance.transform.localScale=Vector3.zero;
        }
        else
        {
            instance.transform.localScale=instance.firstScale;
        }
    }

    public static void switchPilotVisualization()
    {
        hidePilot(  !isHidden  );

    }
}
