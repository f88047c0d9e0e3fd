/*
 * Holds references to control-surface and gear animations, plus gear and flap timing fields, and
 * stops this object's own Animation at start.
 */
using UnityEngine;

public class TGPlaneAnimation : MonoBehaviour 
{
	
	public Animation aileronAnimation;
	public Animation rudderAnimation;
	public Animation elevatorAnimation;
	public Animation flapsAnimation;
	public Animation gearAnimation;
	
	public float gearTime = 0;
	public float[] flapsPos;
	public int flapInt;
	public float FlapTime =0;
	
	void Start () 
	{
		GetComponent<Animation>().Stop();	
	}
}
