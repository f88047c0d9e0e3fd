/*
 * Tracks which child wheels touch the ground on each physics step, spawns contact smoke on
 * touchdowns and sets the rolling sound's volume from speed. Start must run before FixedUpdate
 * uses the wheel and counter arrays. The grounded count it keeps backs the onSky, isGrounded,
 * two-wheel and anyHitsGround queries, which all reflect the last fixed step.
 */
using UnityEngine;

public class TGWheelsManager : MonoBehaviour {

    private int qtdeGrounded;
    TGNovaWheel[] wheels;
    /// <summary>
    /// Per-wheel contact counter: it is 1 while touching and drops by one on each airborne step.
    /// </summary>
    int[] groundedWheel;
    public GameObject smokeGroundPrefab;
    private float rollDivisor = 1;
    private AudioSource audioRoll;
    private int ctdAnyHit = 0;
    // Use this for initialization
    public void  Start () {
        wheels = GetComponentsInChildren<TGNovaWheel>();
        groundedWheel = new int[wheels.Length];
        audioRoll = TGAircraft.aircraft.aircraftCreator.soundRoll.GetComponent<AudioSource>();
        rollDivisor = TGAircraft.aircraft.aircraftInfo.aircraftType == TGAircraftBuilder.AircraftPadrao.Jato ? 150f : 50f;
        for(int i = 0; i < wheels.Length; i++){
            groundedWheel[i] = 0;
        }
    }

    public void setGearState(bool down)
    {
        TGAircraft.aircraft.gearDown = down;
    }    

    void FixedUpdate () {
        ctdAnyHit++;
        if(wheels != null){
            qtdeGrounded = 0;
            for(int i = 0; i < wheels.Length; i++){
                // A wheel counts as touching down only after at least four airborne steps; e.g.
                // the counter goes 1, 0, -1, -2, -3, and the next contact then spawns smoke, while
                // brief bounces do not.
                bool firstContact = groundedWheel[i] <= -3 && wheels[i].isGrounded == true;
                
                groundedWheel[i] = wheels[i].isGrounded == true? 1 : groundedWheel[i] - 1;
                if(wheels[i].isGrounded == true){
                    qtdeGrounded++;
                }
                if(firstContact){
                    groundedWheel[i] = 0;
					TGStaticsAndTools.InstantiateAtZero(smokeGroundPrefab, wheels[i].transform);
                }

            }

            if(TGGameCamera.isCameraCockpit || TGGameCamera.isCameraPassanger)
            {
                float roll = ((TGAircraft.aircraft.IAS / rollDivisor));
                // Volume is IAS over rollDivisor, clamped to 0..1; e.g. a jet at 75 IAS gives 0.5,
                // and other types reach full volume at 50.
                roll = roll <= 0 ? 0 : (roll >= 1 ? 1 : roll);
                audioRoll.volume = isGrounded() ? roll : 0;
            }
            else
                audioRoll.volume = 0;
        }
    }

	public bool onSky()
    {
        return qtdeGrounded == 0;
    }

    public bool isGrounded()
    {
		// Needs three or more wheels down, so a two-wheel touchdown does not count and the roll
		// sound stays silent.
		bool retorno = qtdeGrounded >= 3;
        return retorno;
    }

    public bool isGroundedTwoWheelsOrMore()
    {
        return qtdeGrounded >= 2;
    }

    public bool anyHitsGround()
    {
        bool retorno = qtdeGrounded > 0;
        // ctdAnyHit is reset only here, so the 150-step grace counts from the last call that saw a
        // wheel down; the method also returns true for the first 150 steps after start.
        ctdAnyHit = retorno ? 0 : ctdAnyHit;
        retorno = ctdAnyHit < 150 ? true : retorno;
        return retorno;
    }

}
