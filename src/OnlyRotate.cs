using UnityEngine;

public class OnlyRotate : MonoBehaviour {
    
        Transform myTransform;
        
        // Use this for initialization
        void Start() {
            myTransform = GetComponent<Transform>();

    }
    
        // Update is called once per frame
        void Update() {
            myTransform.Rotate(0, 6 * Time.deltaTime, 0, Space.Self);
    }

}
