/*
 * Drives aircraft audio once the aircraft is on scene. It starts the roll, stall and optional
 * passenger sources, and for jet and fighter types it polls the shared altimeter every 0.1 s to
 * play altitude callouts on the way down. Each callout has a blocked flag that is set when it
 * plays and cleared only after climbing back above its threshold, so each callout fires once per
 * descent. The explosion sound is started and stopped from outside.
 */
using UnityEngine;

public class TGPlaneSoundControl : TGAircraftDependency
{

	public AudioSource Roll;

	public AudioSource Stall;

	public AudioSource Passanger;

	public AudioSource PassangerScreaming;

	public AudioSource Explosion;

	public AudioSource SeatBelt;

	public AudioSource altitude10;
	public AudioSource altitude20;
	public AudioSource altitude30;
	public AudioSource altitude40;
	public AudioSource altitude50;

	public AudioSource altitude100;
	public AudioSource altitude200;
	public AudioSource altitude300;
	public AudioSource altitude400;
	public AudioSource altitude500;

	public AudioSource altitude1000;

	public float stallAngle = 0;

	/// <summary>
	/// All callouts start blocked, so none plays until the aircraft has first climbed above its
	/// threshold; an aircraft spawned below 11 stays silent until it climbs.
	/// </summary>
	private bool altitude10Blocked = true;
	private bool altitude20Blocked = true;
	private bool altitude30Blocked = true;
	private bool altitude40Blocked = true;
	private bool altitude50Blocked = true;
	private bool altitude100Blocked = true;
	private bool altitude200Blocked = true;
	private bool altitude300Blocked = true;
	private bool altitude400Blocked = true;
	private bool altitude500Blocked = true;
	private bool altitude1000Blocked = true;

	public override void aircraftOnScene(){
		Roll.Play();
		Stall.Play();
		// Only PassangerScreaming is tested, but Passanger is played in the same branch, so it
		// must be assigned as well.
		if(PassangerScreaming != null)
		{
			Passanger.Play();
			PassangerScreaming.Play();
		}
		if(TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Jato || TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Fighter)
			InvokeRepeating("updateAltitudeVoices", .1f,0.1f);
		InvokeRepeating("updateAudios", .1f,.1f);
	}

	/// <summary>
	/// Loop is set after Play, so the explosion repeats until StopExplosionSound is called.
	/// </summary>
	public void playExplosionSound(){
		Explosion.Play();
		Explosion.volume = 1;
		Explosion.loop = true;
	}

	public void StopExplosionSound(){
		Explosion.Stop();
	}
	
	public void updateAltitudeVoices(){

		float volume = 0;
		// Volume is recomputed on every poll, so callouts outside the cockpit view are silent but
		// still marked as played.
		if(TGGameCamera.isCameraCockpit)
			volume = 1;
		altitude10.volume = volume;
		altitude20.volume = volume;
		altitude30.volume = volume;
		altitude40.volume = volume;
		altitude50.volume = volume;
		altitude100.volume = volume;
		altitude200.volume = volume;
		altitude300.volume = volume;
		altitude400.volume = volume;
		altitude500.volume = volume;
		altitude1000.volume = volume;
	

		// Each threshold is 1 above its callout figure; e.g. dropping from 120 to 95 between polls
		// plays only the 100 callout, while a drop from 60 to 35 plays both 50 and 40 in one poll.
		if(TGAircraftFacade.altimeterAltitude <= 11 && !altitude10Blocked)
		{
			altitude10Blocked = true;
			altitude10.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 21 && !altitude20Blocked)
		{
			altitude20Blocked = true;
			altitude20.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 31 && !altitude30Blocked)
		{
			altitude30Blocked = true;
			altitude30.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 41 && !altitude40Blocked)
		{
			altitude40Blocked = true;
			altitude40.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 51 && !altitude50Blocked)
		{
			altitude50Blocked = true;
			altitude50.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 101 && !altitude100Blocked)
		{
			altitude100Blocked = true;
			altitude100.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 201 && !altitude200Blocked)
		{
			altitude200Blocked = true;
			altitude200.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 301 && !altitude300Blocked)
		{
			altitude300Blocked = true;
			altitude300.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 401 && !altitude400Blocked)
		{			
			altitude400Blocked = true;
			altitude400.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 501 && !altitude500Blocked)
		{
			altitude500Blocked = true;
			altitude500.Play();
		}
		if(TGAircraftFacade.altimeterAltitude <= 1001 && !altitude1000Blocked)
		{
			altitude1000Blocked = true;
			altitude1000.Play();
		}

		// Unblocking runs after the play checks, so a callout cannot play and rearm in the same
		// poll.
		if(TGAircraftFacade.altimeterAltitude > 11 )
			altitude10Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 21)
			altitude20Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 31)
			altitude30Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 41)
			altitude40Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 51)
			altitude50Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 101)
			altitude100Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 201)
			altitude200Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 301)			
			altitude300Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 401)
			altitude400Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 501)
			altitude500Blocked = false;
		if(TGAircraftFacade.altimeterAltitude > 1001)
			altitude1000Blocked = false;
	}	
	

	public void updateAudios()
	{
	}

}
