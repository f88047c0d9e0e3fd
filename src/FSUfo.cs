/*
 * Spins the object about its own vertical axis at 200 degrees per second.
 */
using UnityEngine;

public class FSUfo : MonoBehaviour {

    Transform MyTransform;
    
	void Start ()
	{
        MyTransform = GetComponent<Transform>();
	}
	

	void Update ()
	{
        MyTransform.Rotate(0, 200 * Time.deltaTime, 0, Space.Self);
	}
}
