/*
 * Empty MonoBehaviour; attaching it adds no behaviour to the object.
 */
using UnityEngine;

public class TGDiveControl : MonoBehaviour {
		
}
