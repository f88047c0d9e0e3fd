/*
 * Starts a looping iTween ping-pong in Start. It either moves the object by Offset along world x
 * or y, or turns it by Offset degrees about z, with each leg lasting time seconds using the chosen
 * ease.
 */
using UnityEngine;

public class TutorialArrowPulse : MonoBehaviour {
        public AnimationModes animModes;
    
        Transform rect;
    
        Vector3 SumOfValue;
    
        public MovementType movementType;
    
    public float Offset = 2;
    public float time = 1;
    public  iTween.EaseType easeType=iTween.EaseType.linear;
    void Start() {
            rect = GetComponent<Transform>();
        switch (movementType) {
            case MovementType.Position:    
                switch (animModes) {
                    case AnimationModes.Horizontal:
                        // For an arrow at (100, 50, 0) with Offset 2, the target is (102, 50, 0);
                        // z is set to 0, so an object with a nonzero world z also moves toward z
                        // 0.
                        SumOfValue = new Vector3(rect.position.x + Offset, rect.position.y, 0f);
                        iTween.MoveTo(gameObject, iTween.Hash("position", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                        break;
                    case AnimationModes.Vertical:
                        SumOfValue = new Vector3(rect.position.x, rect.position.y + Offset, 0f);
                        iTween.MoveTo(gameObject, iTween.Hash("position", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                        break;
                }
                break;
            case MovementType.Rotation:
                // Rotation adds Offset to the current z angle and keeps x and y.
                SumOfValue = new Vector3(rect.eulerAngles.x, rect.eulerAngles.y, rect.eulerAngles.z + Offset);
                iTween.RotateTo(gameObject, iTween.Hash("rotation", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                break;
        }
    }

}
