/*
 * Takes pointer clicks and does nothing, so clicks stop at this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EmptyClickHandler : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
    }   
}
