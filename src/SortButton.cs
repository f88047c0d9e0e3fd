/*
 * Marks a sort button as chosen by showing onImage when it is clicked, and Deselect restores
 * offImage. Nothing here changes other buttons' sprites or sorts anything.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SortButton : MonoBehaviour, IPointerClickHandler {
    public enum SortType 
    {
        TimeAscending,
        TimeDescending,
        CashAscending,
        CashDescending
    }

    public SortType type;
    public GPSMissionsManager manager;

    public Sprite onImage;
    public Sprite offImage;
    
    public Image myImage;

    public void OnPointerClick(PointerEventData eventData)
    {
        myImage.sprite = onImage;
    }

    public void Deselect()
    {
        myImage.sprite = offImage;
    }
}
