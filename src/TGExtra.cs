/*
 * Base for optional aircraft features toggled by a click, which plays the airplane controller's
 * last animation forward or backward together with the gear sound. init runs only once, guarded by
 * alreadyInited, and one second later derives the step speed from the clip's speed. clicked flips
 * the down/up state, calls On or Off, and schedules Unblock for when the clip ends; Unblock clears
 * the locks and settles the transitional state.
 */
using UnityEngine;

public abstract class TGExtra : TGAircraftDependency
{
	public bool isLocked=false;
	[HideInInspector]
	bool inited=false;
	
	public int indiceAnimation=0;
	static int EXTRA_DOWN=1, EXTRA_UP=2,EXTRA_DOWN_TO_UP=3,EXTRA_UP_TO_DOWN=4;
	
	
	AudioSource gearSound;
	int EXTRA_STATE;
	bool changeState=false;
	bool animating=false;
	
	Animation animAircraft;
	bool gearDown=false;
	string animationName;
	float speed=0.1f;
	public override void aircraftOnScene()
	{
		init();
	}
	
	/// <summary>
	/// Returns the previous flag and then sets it, so only the first caller sees false.
	/// </summary>
	public bool alreadyInited()
	{
		bool before = inited;
		inited = true;
		return before;
	}
	
	public void init()
	{
		if (alreadyInited()) return;
		
		animAircraft = gameObject.GetComponentInChildren<Animation>();
		
		gearSound = TGAircraft.aircraft.gearManager.gearSound;
		
		EXTRA_STATE = EXTRA_DOWN;
		gearDown=false;
		animationName = TGAircraft.aircraft.airplaneController.animationNames[TGAircraft.aircraft.airplaneController.animationNames.Length-1];
		indiceAnimation++;
		initExtra();
		Invoke("updateSpeed",1);
	}
	void updateSpeed()
	{
		// Inverse of the clip's speed; e.g. a clip speed of 10 gives 0.1.
		speed=1/animAircraft[animationName].speed;
	}
	public void tryingToSetGear()
	{
		Invoke ("cancelGPressed", 1);
	}
	
	void cancelGPressed()
	{
	}
	
	
	public void Unblock()
	{
		animating=false;
		isLocked = false;
		gearSound.Stop();
		
		if(EXTRA_STATE==EXTRA_UP_TO_DOWN)EXTRA_STATE=EXTRA_DOWN;
		if(EXTRA_STATE==EXTRA_DOWN_TO_UP)EXTRA_STATE=EXTRA_UP;
	}
	
	
	public abstract void On();
	public abstract void Off();
	public abstract void initExtra();
	 
	
	public void clicked()
	{
		// A new toggle starts only while no animation is running; otherwise the call just clears
		// the lock.
		if(!animating || (changeState && !animating))
		{
			isLocked = true;
		
		if (gearDown)
		{
			animAircraft[animationName].normalizedTime=1;
			animAircraft[animationName].speed = -speed;
			
			EXTRA_STATE=EXTRA_UP_TO_DOWN;
			Off();
		}else{
			animAircraft[animationName].normalizedTime=0;
			animAircraft[animationName].speed = speed;
			
			EXTRA_STATE=EXTRA_DOWN_TO_UP;
			
			On();
		}
			
		gearSound.volume = 2;
		gearSound.Play();	
		
		animating = true;
		gearDown=!gearDown;
		changeState=false;
		animAircraft.Play (animationName);
		// The wait is the clip length divided by speed; e.g. 3 / 0.1 = 30 seconds.
		Invoke("Unblock", animAircraft[animationName].length / speed);
		}
		else
		{
			changeState=false;
			isLocked=false;
		}
	}
}
