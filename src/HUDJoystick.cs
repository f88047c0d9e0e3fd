/*
 * Turns drags on a virtual joystick knob into two axis values between -1 and 1, positive to the
 * right and up. Start hooks OnDrag to the object's EventTrigger. OnDrag clamps the knob to a
 * square of 70 units around its resting spot, and onPointerUp returns it there; both then
 * recompute inputX and inputY.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HUDJoystick : MonoBehaviour {
    public float inputX, inputY;
    public float maxRange = 256f;

    Vector2 firstPos;
    public RectTransform joy;
    Vector3 m_StartPos;

    int MovementRange = 70;

    // Start is called before the first frame update
    void Start() {

        // Overrides any value set in the inspector.
        maxRange = 200; 
        EventTrigger trigger = GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.Drag;

        entry.callback.AddListener((data) => { OnDrag((PointerEventData)data); });
        trigger.triggers.Add(entry);

        // Resting spot; drag offsets and the axes are measured from it.
        m_StartPos = joy.position;
    }

    public void onPointerUp() {
        joy.position = m_StartPos;
        UpdateVirtualAxes(joy.position);
    }

    public void onPointerDown() {

    }

    public void OnDrag(PointerEventData eventData) {
        Vector3 newPos = Vector3.zero;

        int x = (int)(eventData.position.x - m_StartPos.x);
        x = Mathf.Clamp(x, -MovementRange, MovementRange);
        newPos.x = x;

        int y = (int)(eventData.position.y - m_StartPos.y);
        y = Mathf.Clamp(y, -MovementRange, MovementRange);
        newPos.y = y;

        joy.position = new Vector3(m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);
        UpdateVirtualAxes(joy.position);
    }

    void UpdateVirtualAxes(Vector3 value) {
        var delta = m_StartPos - value;
        delta.y = -delta.y;
        // Dividing by the clamp range scales each axis to -1..1; e.g. a drag 35 units right gives
        // inputX 0.5.
        delta /= MovementRange;
        inputX = -delta.x;
        inputY = delta.y;
    }
}
