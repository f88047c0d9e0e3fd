/*
 * A clickable map point that holds a fix's kind, coordinates, display name and route flag. A click
 * plays the click sound and asks the GPS manager to show the add-fix popup for this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixInfo : MonoBehaviour, IPointerClickHandler
{
    public FixTypes type;
    public float latitude;
    public float longitude;
    public bool addedToRoute;
    public float visibleZoom;
    GPSMissionsManager manager;
    public string descriptiveName;

    public void OnPointerClick(PointerEventData eventData)
    {
        HUDClickSound.playClickSound();
        // The manager is looked up on the first click and then kept.
        if (manager == null)
        {
            manager = FindObjectOfType<GPSMissionsManager>();
        }

        manager.ShowAddFixPopup(this.gameObject);
    }
}
