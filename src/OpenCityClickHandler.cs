/*
 * On a pointer click, plays the click sound and asks the GPSMissionsManager found at Start to
 * check the nearest city to this object's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OpenCityClickHandler : MonoBehaviour, IPointerClickHandler
{
    private GPSMissionsManager manager;

    // Start is called before the first frame update
    void Start()
    {
       manager = FindObjectOfType<GPSMissionsManager>();
    }
   
    public void OnPointerClick(PointerEventData eventData)
    {
        HUDClickSound.playClickSound();
        manager.CheckNearestCity(transform.position);
    }
}
