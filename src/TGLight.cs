/*
 * Drives an aircraft light's glow, blinking and ground projection. Start records the original
 * scales and, for non-normal types, schedules blink pulses every 1.35 s at a random phase: two
 * pulses per cycle for LIGHT_BLINK, one otherwise. Each pulse shows the light and arms a frame
 * counter that LateUpdate uses to hide it again. When the pivot and camera are set, LateUpdate
 * also turns the glow toward the camera and places the projection at the shadow altitude beneath
 * it, growing the projection near the ground.
 */
using UnityEngine;

public class TGLight : MonoBehaviour {
	public TGAircraftFacade.Lights lightGroup;
	
	public static int 	LIGHT_NORMAL=0,
		LIGHT_BLINK=1,
		LIGHT_TRANSPONDER=2;
	
	public int isBlink = LIGHT_NORMAL;
	public Transform glowTransform;
	public Transform projectionTransform;
	public Transform cameraTransform;
	
	
	public Vector3 scale;	
	Vector3 scaleWithAltitude;
	
	
	public Vector3 axisPosition=Vector3.zero;
	
	[HideInInspector]
	public Transform pivotTransform=null;
	
	Quaternion projectionFirstRotation;
	
	Vector3 ajust=new Vector3(180,180,0);
	Vector3 desloc;
	bool lightOff = false;
	Vector3 firstScale = Vector3.zero;
	int ctdLightOff=-999;
	float maxAltitudeForProjections=3;
	
	public bool changePositionOfProjection;
	
	void Start()
	{
		scaleWithAltitude = scale;
		projectionFirstRotation = projectionTransform.localRotation;
		firstScale = transform.localScale;
		
		
		if(isBlink != LIGHT_NORMAL)
		{
			transform.localScale = Vector3.zero;
			// A random phase means separate lights do not start their cycles together.
			float time = Random.Range(0.01f,1.35f);
			InvokeRepeating("blink", time, 1.35f);
			// A second pulse 0.15 s later gives LIGHT_BLINK a double flash in each cycle.
			if(isBlink == LIGHT_BLINK)
				InvokeRepeating("blink", time+0.15f, 1.35f);
		}
		
		
		ajust = new Vector3(180,180,0);
	}
	void LateUpdate()
	{
		
		// After blink sets the counter to 3, the fourth LateUpdate sees 0 and hides the light; the
		// starting value of -999 keeps this from happening before any pulse.
		if(ctdLightOff==0)transform.localScale = Vector3.zero;
		ctdLightOff--;
		if(pivotTransform == null)return ;

		
		if(cameraTransform==null)
		{
		return;
		}
		
		pivotTransform.LookAt(cameraTransform);
		pivotTransform.Rotate(ajust);
		glowTransform.rotation = pivotTransform.rotation;
		projectionTransform.localRotation=projectionFirstRotation;
		
		
		if(lightOff)transform.localScale = Vector3.zero;
		else if(TGAircraftFacade.altimeterAltitude <= maxAltitudeForProjections)
		{
			float altitude=TGAircraftFacade.altimeterAltitude;
			altitude=TGStaticsAndTools.clamp(altitude,1,maxAltitudeForProjections);
			
			// Altitude clamped to 1..3 gives 2/3 at 1 and 0 at 3; e.g. 2 gives 1/3.
			float frac = 1-(altitude/maxAltitudeForProjections);
			// Values under 0.1, such as 0.067 at altitude 2.8, drop to zero so the projection
			// vanishes.
			frac = frac<0.1f?0:frac;
			
			desloc=scale;
			
			desloc = frac==0?Vector3.zero:desloc*frac;
			scaleWithAltitude = desloc;
			projectionTransform.localScale=scaleWithAltitude;
			desloc = projectionTransform.position;
			desloc.x = glowTransform.position.x;
			desloc.y = ShadowManager.altitudeShadow;
			desloc.z = glowTransform.position.z;
			projectionTransform.position = desloc;
			
			
		}
		else
		{
			desloc = projectionTransform.position;
			desloc.x = glowTransform.position.x;
			desloc.y = ShadowManager.altitudeShadow;
			desloc.z = glowTransform.position.z;
			projectionTransform.position = desloc;
		}
	}
	
	void blink()
	{
		transform.localScale = scale;
		ctdLightOff=3;
	}
	
	public void turnLightOnOff(bool isOn)
	{
		// While the pivot and camera are set, lightOff makes LateUpdate keep hiding the light even
		// after a blink pulse restores its scale.
		lightOff = !isOn;
		transform.localScale = isOn?firstScale:Vector3.zero;
	}
}
