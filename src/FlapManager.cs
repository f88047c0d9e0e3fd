/*
 * Moves a flap setting one detent at a time toward a requested index, playing a child animation
 * and three sounds. Callers set flapToBe; a tick runs ten times a second, starting one second
 * after Start, steps the current index once, plays the clip forward or backward and schedules
 * pararFlap. While blocked is true no further step starts, until pararFlap saves the reached
 * normalized time and clears it.
 */
using UnityEngine;

public class FlapManager : MonoBehaviour 
{


	public float[] 	flaps;
	int flap=0;
	
	[HideInInspector]
	public 	int flapToBe = 0;
	
	
	int ctd=0;
	int qtde=1;
	
	int FLAP_UP=1,FLAP_DOWN=2,FLAP_EQUAL=0;
	
	public AudioSource flapSoundStart;
	public AudioSource flapSoundLoop;
	public AudioSource flapSoundEnd;
	
	float time;

	float lenght;
	
	[HideInInspector]
	Animation animAirplane=null;
	bool blocked=false;
	public string animationName;
	
	public float speed = 0.1f;
	
	
	
	void Start () 
	{
		flapToBe = flap;
		animAirplane = gameObject.GetComponentInChildren<Animation>();
		
		qtde = flaps.Length;
		Invoke("initFlap",1f);

	}
	
	
	void initFlap()
	{
		// Turns the clip length into seconds of play at the chosen speed; e.g. a 2 s clip at speed
		// 0.1 runs 20 s end to end.
		lenght = animAirplane[animationName].length / speed;
		InvokeRepeating("animarFlaps", 0.1f,0.1f);
	}
	
	
	public float getFlapAngle()
	{
		return flaps[flap];
	}
	
	public float getFlapAngle0To1()
	{
		// Angle as a fraction of the last angle; e.g. angles {0, 10, 20, 40} at index 2 give 0.5.
		return flaps[flap]/flaps[flaps.Length-1];
	}
	
	public void nextFlap()
	{
		flapToBe++;	
		flapToBe = flapToBe>=flaps.Length?flaps.Length-1:flapToBe;

	}
	public void previousFlap()
	{
		flapToBe--;
		flapToBe=flapToBe<=0?0:flapToBe;

	}
	public void setFlap(int newFlap)
	{
		flapToBe=newFlap;
	}
	
	void animarFlaps( )
	{
		ctd++;
		int move = FLAP_EQUAL;
		if(flapToBe != flap && blocked==false)
		{
			if(flapToBe > flap)
			{
				move=FLAP_UP;
			}else
				if(flapToBe < flap)
			{
				move=FLAP_DOWN;
				
			}
			if(move != FLAP_EQUAL)
			{
				blocked = true;
				int lastPos = flap;
				if(move == FLAP_UP)
				{
					flap++;
					flap = flap >= qtde?flap-1:flap;
				}
				else
				{
					flap--;
					flap = flap<= 0?0:flap;
				}
				// Detents are evenly spaced along the clip: with 5 detents, index 3 maps to
				// normalized time 0.75.
				float timeToFeet =  flap*(1/(float)(qtde-1));
				
				CancelInvoke("pararFlap");
				Invoke("pararFlap",Mathf.Abs((time-timeToFeet))*lenght);
			
				
				// The end detents start from exactly 0 or 1; other positions resume from the time
				// saved by the last pararFlap.
				animAirplane[animationName].normalizedTime = lastPos == 0?0:lastPos == qtde-1?1: time;
				if(move == FLAP_UP)
				{
					animAirplane[animationName].speed = speed;
				}
				else
				{
					animAirplane[animationName].speed = -speed;
				}
				animAirplane.Play(animationName);
				
				if(flapSoundLoop.isPlaying == false)
				{
					flapSoundStart.Play();		
					flapSoundLoop.Play();
				}
				// Drops a pending StopSounds so a move that starts right after a stop keeps the
				// loop sound playing.
				CancelInvoke("StopSounds");
			}
		}
		//give a "magic volume"
		if(TGGameCamera.isCameraCockpit==false)
		{
			flapSoundLoop.pitch = 1;
			flapSoundLoop.volume = 1;
			flapSoundStart.volume = flapSoundLoop.volume;
			flapSoundEnd.volume = flapSoundLoop.volume;
		}
		else
		{
			flapSoundLoop.pitch = 0.8f;
			flapSoundLoop.volume = 0.4f;
			flapSoundStart.volume = flapSoundLoop.volume;
			flapSoundEnd.volume = flapSoundLoop.volume;
		}
	}
	
	void StopSounds()
	{
		flapSoundLoop.Stop();
		flapSoundEnd.Play();
	}
	
	public void pararFlap()
	{	
		time=animAirplane[animationName].normalizedTime;
		animAirplane.Stop(animationName);
		Invoke("StopSounds",0.2f);
		blocked=false;
	}
	
}
