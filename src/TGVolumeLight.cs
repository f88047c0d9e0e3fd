/*
 * Animates a light's volume and glow every frame. When the aircraft's directional light is at 0.3
 * or below, the volume eases toward a scale of one minus that intensity; otherwise it is hidden at
 * once. The volume pivot spins steadily, with fix copying its angles. The glow grows as the camera
 * comes within 10 units in x and y and sits at or beyond the glow along z.
 */
using UnityEngine;

public class TGVolumeLight : MonoBehaviour 
{
	
	
	public Transform glowTransform;
	public Transform projectionTransform;
	public Transform cameraTransform;
	
	
	
	
	public bool frente;
	Vector3 desloc;
	Vector3 glowFirstScale;
	float scale=0;
	float scaleVolume=0;
	Vector3 firstScaleVolume;
	
	public Transform pivotVolume;
	public Transform fix;
	public float sum=90;
	public Vector3 diferenca=Vector3.zero;
	float speed=0.25f;
	
	float sMax=0.5f;
	
	
	void Start () 
	{
		firstScaleVolume= transform.localScale;
		glowFirstScale = glowTransform.localScale;

		fix.Rotate(0,Random.Range(0.0f,360.0f),0);
	}
	
	
	void Update ()
	{
		if(TGAircraft.aircraft==null)
{
	return;
	}
		{
			float airBrightness=TGAircraft.aircraft.directionalLight.intensity;
			if(airBrightness <=0.3f)
			{
				// E.g. intensity 0.2 targets 0.8, approached in steps of 0.02 and snapped to once
				// within 0.04.
				float volumeTarget=1-airBrightness; 
				
				scaleVolume+=scaleVolume<volumeTarget?0.02f:-0.02f;
				scaleVolume=Mathf.Abs(scaleVolume-volumeTarget)<0.04f?volumeTarget:scaleVolume; 
				transform.localScale=firstScaleVolume*scaleVolume;
			}
			else{
				transform.localScale=Vector3.zero;
			}
		}
		// Turns 0.25 degrees per frame, so the spin rate follows the frame rate.
		pivotVolume.Rotate(0,0,this.speed);
		
		fix.eulerAngles = pivotVolume.eulerAngles;
		frente = cameraTransform.position.z > glowTransform.position.z;
		
		
		diferenca.x = cameraTransform.position.y - glowTransform.position.y;
		diferenca.y = cameraTransform.position.x - glowTransform.position.x;
		diferenca.z = cameraTransform.position.z - glowTransform.position.z;
		float abs  = Mathf.Abs(diferenca.x);
		float abs2 = Mathf.Abs(diferenca.y);
		float sTarget=0;
		
		if(abs < 10 && abs2 < 10 && diferenca.z>=0)
		{
			// Each axis adds up to 0.5 as its gap shrinks: gaps of 0 and 5 give 0.5 + 0.25 = 0.75.
			sTarget = ((10-abs)/10)*sMax ;
			sTarget+= ((10-abs2)/10)*sMax ;
		}else
		{
			sTarget=0;
		}
		
		float speed=0.6f;
		scale+=scale<sTarget?speed:-speed;
		scale = Mathf.Abs(scale - sTarget)< speed*2? sTarget: scale;
		
		
		
		// The glow's original x scale is multiplied by one plus scale and applied to all axes;
		// e.g. scale 0.75 gives 1.75 times the original.
		float glowScale = glowFirstScale.x+ glowFirstScale.x * scale;
		desloc.x=glowScale;
		desloc.y=glowScale;
		desloc.z=glowScale;
		glowTransform.localScale=desloc;
	}
}
