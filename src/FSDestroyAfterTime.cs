using UnityEngine;

public class FSDestroyAfterTime : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, 5);
    }
}
