/*
 * Drives a jet exhaust particle system's start size and start speed from the aircraft throttle,
 * sampled every 0.1 s once aircraftOnScene is called.
 */
using UnityEngine;

public class JetEngineManager : TGAircraftDependency
{
    public ParticleSystem emiter;

    private float speedHasToBe;
    private float speed;
    private float minSpeed = 1;
    private float maxSpeed = 3;
    private float constantValue = 1.3f;

    void Start()
    {
        // An aircraft whose name contains certain substrings either disables this component or
        // uses a larger particle size.
        if(TGAircraft.aircraft.name.IndexOf("f117")>= 0)
        {
            this.enabled = false;
        }
        speedHasToBe = minSpeed;
        if(TGAircraft.aircraft.name.IndexOf("spaceshuttle") >= 0)
        {
            constantValue = 3.5f;
        }
    }

    public override void aircraftOnScene()
    {
        speedHasToBe = minSpeed;
        InvokeRepeating("updateJetEngine", 0.1f, 0.1f);
    }
    void updateJetEngine()
    {
        float throttle = TGStaticsAndTools.clamp(TGAircraft.aircraft.ThrottleInput, 0, 1);
        // Target speed runs from 1 at zero throttle to 3 at full, e.g. 0.5 gives 2. Actual speed
        // moves 0.05 per tick toward it, so a full swing takes about 4 s.
        speedHasToBe = minSpeed + (throttle * (maxSpeed - minSpeed));

        speed += speed < speedHasToBe ? 0.05f : -0.05f;

        var myMain = emiter.main;       //  get the Main module
        var startSize = myMain.startSize;

        var startSpeed = myMain.startSpeed;
        
        
        
        // Below 0.1 throttle the particles get zero size.
        startSize.constant = throttle > 0.1f ? constantValue : 0;
        startSpeed.constant = speed;

        myMain.startSize = startSize;   //  move values to Main module
        myMain.startSpeed = startSpeed;
        
    }
}
