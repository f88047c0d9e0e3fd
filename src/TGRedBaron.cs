/*
 * At start, sets the mouse-orbit distance to 15 on the object that has a CameraOrbit, if one is
 * found.
 */
using UnityEngine;

public class TGRedBaron : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		var mco=FindObjectOfType<CameraOrbit>();
		if( mco )
		{
		var tgmco=mco.GetComponent<TGMouseOrbit>();
		tgmco.distance = 15;
		
		}
	}
}
