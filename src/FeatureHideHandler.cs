/*
 * A map toggle that shows or hides one kind of navigation point, chosen by type, by setting the
 * matching visibility flag on the GPSMissionsManager. EnableState sets the flag to a given value,
 * and SwitchState, which a pointer click calls, flips it. Both then turn the icon white when the
 * point kind is visible or 30% opaque when it is hidden, and then call the manager's DoMapScale.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class FeatureHideHandler : MonoBehaviour, IPointerClickHandler
{
    public FixTypes type;
    public Image iconImage;

    public void EnableState(bool enable)
    {
        switch (type)
        {
            // Each case looks up the manager again with FindObjectOfType. A type with no case
            // here, such as an airport kind, changes no flag.
            case FixTypes.Fix: FindObjectOfType<GPSMissionsManager>().visibleFixes = enable; break;
            case FixTypes.NDB: FindObjectOfType<GPSMissionsManager>().visibleNDBs = enable; break;
            case FixTypes.TACAN: FindObjectOfType<GPSMissionsManager>().visibleTacans = enable; break;
            case FixTypes.VOR: FindObjectOfType<GPSMissionsManager>().visibleVORs = enable; break;
            case FixTypes.VOR_DME: FindObjectOfType<GPSMissionsManager>().visibleVORDMEs = enable; break;
            case FixTypes.VORTAC: FindObjectOfType<GPSMissionsManager>().visibleVortacs = enable; break;
            case FixTypes.Airway: FindObjectOfType<GPSMissionsManager>().visibleAirways = enable; break;
        }
        if (enable)
        {
            iconImage.color = Color.white;
        }
        else
        {
            iconImage.color = new Color(1, 1, 1, 0.3f);
        }
        // DoMapScale runs whichever case applied, including for types that changed nothing.
        FindObjectOfType<GPSMissionsManager>().DoMapScale();
    }

    public void SwitchState()
    {
        bool enable = true;
        // enable starts true, so a type with no case leaves the icon white.
        switch (type)
        {
            // Each case flips the flag and then reads it back, so the icon follows the new value.
            case FixTypes.Fix: FindObjectOfType<GPSMissionsManager>().visibleFixes = !FindObjectOfType<GPSMissionsManager>().visibleFixes; enable = FindObjectOfType<GPSMissionsManager>().visibleFixes; break;
            case FixTypes.NDB: FindObjectOfType<GPSMissionsManager>().visibleNDBs = !FindObjectOfType<GPSMissionsManager>().visibleNDBs; enable = FindObjectOfType<GPSMissionsManager>().visibleNDBs; break;
            case FixTypes.TACAN: FindObjectOfType<GPSMissionsManager>().visibleTacans = !FindObjectOfType<GPSMissionsManager>().visibleTacans; enable = FindObjectOfType<GPSMissionsManager>().visibleTacans; break;
            case FixTypes.VOR: FindObjectOfType<GPSMissionsManager>().visibleVORs = !FindObjectOfType<GPSMissionsManager>().visibleVORs; enable = FindObjectOfType<GPSMissionsManager>().visibleVORs; break;
            case FixTypes.VOR_DME: FindObjectOfType<GPSMissionsManager>().visibleVORDMEs = !FindObjectOfType<GPSMissionsManager>().visibleVORDMEs; enable = FindObjectOfType<GPSMissionsManager>().visibleVORDMEs; break;
            case FixTypes.VORTAC: FindObjectOfType<GPSMissionsManager>().visibleVortacs = !FindObjectOfType<GPSMissionsManager>().visibleVortacs; enable = FindObjectOfType<GPSMissionsManager>().visibleVortacs; break;
            case FixTypes.Airway: FindObjectOfType<GPSMissionsManager>().visibleAirways = !FindObjectOfType<GPSMissionsManager>().visibleAirways; enable = FindObjectOfType<GPSMissionsManager>().visibleAirways; break;
        }
        if (enable)
        {
            iconImage.color = Color.white;
        }
        else
        {
            iconImage.color = new Color(1, 1, 1, 0.3f);
        }
        FindObjectOfType<GPSMissionsManager>().DoMapScale();
    }

    /// <summary>
    /// A click always toggles, and EnableState serves callers that need to set a specific value.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        SwitchState();
    }
}
