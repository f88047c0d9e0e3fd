/*
 * Shows a live text readout of speed, altitude, throttle, spoiler, flap, gear, window-flick state,
 * pilot visibility and time scale. It is rebuilt every frame from static aircraft state into a
 * Text on the same object. The key help is only written to the console, once, at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGDebugHud : MonoBehaviour {

    public int IAS;
	public int vSpeed;
	public int altitude;
    public string throttle;
    public string spoiler;
    public int flap;
    public string gear;	
    public string windowFlick;	
    public string pilotHide;	
    Text txt;
    
    // Use this for initialization
    void Start () {
        // Requires a Text component on this object; without one, Update throws when it sets
        // txt.text.
        txt = GetComponent<Text>();
		string info = "TUTORIAL\nThrottle-Max-> 9\nThrottle-Min-> 0\nReverso-> r\nFlap Increase-> ]\nFlap Decrease-> [\nGear-> g\nSpoiler-> /\nWindow Flick test-> k\nHide Pilot-> h\nSimulation time-> +/-\n";
        Debug.Log(info);
	}

    // Update is called once per frame
    void Update () {
        IAS = (int)TGAircraft.aircraft.IAS;
		vSpeed = (int)TGAircraft.aircraft.verticalSpeed;
		// Raw world y, without the correction the altimeter applies.
		altitude = (int)TGAircraft.aircraftTransform.position.y;
        spoiler = TGAircraft.aircraft.spoilersOn ? "Spoiler On" : "Spoiler Off";
        flap = TGAircraft.aircraft.flapManager.flapToBe;
        gear = TGAircraft.aircraft.gearDown ? "Down" : "Up";
        // Throttle from 0 to 1 becomes a truncated percentage; e.g. 0.755 gives 75 %.
        throttle = ((int)(TGAircraftFacade.throttle*100)).ToString() + " %";
        windowFlick = TGWindowFlick.forceWindowNow ? "Enable" : "Disable";
        pilotHide = TGHidePilot.isHidden ? "Hidden" : "Visible";
        string info = "INSTRUMENTS "
        + "\nSpeed: " + IAS 
		+ "Kts\nAltitude: " + altitude
		+ "\nThrottle: " + throttle
        + "\nSpoiler: " + spoiler
        + "\nFlap: " + flap 
        + "\nGear: " + gear 
        + "\nFlick Test: " + windowFlick 
        + "\nHide Pilot: " + pilotHide
        + "\nTime: " + Time.timeScale + " x";

        txt.text = info;
    }
}
