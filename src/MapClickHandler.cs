/*
 * Closes the add-fix popup on a map click, unless the static ignoreClick flag is set, in which
 * case that one click is swallowed and the flag cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapClickHandler : MonoBehaviour, IPointerClickHandler
{
    public GPSMissionsManager mapZoomReference;

    public static bool ignoreClick = false;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!ignoreClick)
        {
            mapZoomReference.HideAddFixPopup();
        }
        else
        {
            ignoreClick = false;
        }
    }
}
