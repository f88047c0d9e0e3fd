/*
 * Hides the renderer of the child named graph under the blur propeller at start.
 */
using UnityEngine;

public class TGPropBlur : MonoBehaviour {

	Transform normalProp;
	public Transform blurProp;
	
	void Start () 
	{
		
		 blurProp.Find("graph").GetComponent<Renderer>().enabled = false;
	}
	
	
}
