/*
 * Each frame, while a target is set, faces it and then applies an extra rotation, by default 90
 * degrees about y.
 */
using UnityEngine;

public class ToLookAt : MonoBehaviour 
{
	public Transform target;
	public Vector3 ajuste=new Vector3(0,90,0);
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if(target)
		{
		transform.LookAt(target);
		transform.Rotate(ajuste);
		}
	}
}
