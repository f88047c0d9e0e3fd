/*
 * Shows and hides a light by scaling its transform to one or zero, either steadily or in a blink
 * cycle of 0.1 s on and 1.2 s off. Start picks a start offset from the GameObject's name so the
 * named beacons flash out of step, then StartLight begins the chosen mode. While blinking, turnOn
 * and turnOff schedule each other by name. In the steady modes, each call falls through to the
 * state that the mode requires.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightBlinkingHelicopter : MonoBehaviour
{
    public enum LightBlinkingType
    {
        Blinking,
        AlwaysOn,
        AlwaysOff
    }

    public LightBlinkingType blinkingType;
    private float startDelay;

    private float timeOn = 0.1f;
    private float timeOff = 1.2f;
    private Transform MyTransform;
    private static Dictionary<string, int> bm;
    
    // Use this for initialization
    void Start()
    {
        timeOn = 0.1f;
        timeOff = 1.2f;
        MyTransform = GetComponent<Transform>();
        // Names not listed, including the red and green lights, keep an offset of 0; the rudder
        // beacon, for example, starts 0.5 s late.
        switch (gameObject.name)
        {
            case "BEACON_TOP":
                startDelay = 0;
                break;
            case "BEACON_BOTTOM":
                startDelay = 0.15f;
                break;
            case "BEACON_RUDDER":
                startDelay = 0.25f*2;
                break;
            case "BEACON_BACK":
                startDelay = 0.65f;
                break;
            case "BEACON_LANDING_LEFT":
                startDelay = 0.45f*2;
                break;
            case "BEACON_LANDING_RIGHT":
                startDelay = 0.4f*2;
                break;
            case "RED_LIGHT":
                break;
            case "GREEN_LIGHT":
                break;
        }
        
        StartLight();
    }

    public void StartLight()
    {
        switch (blinkingType)
        {
            case LightBlinkingType.Blinking:
                // Until the delay ends, the light keeps whatever scale it already had.
                CancelInvoke("turnOn");
                Invoke("turnOn", startDelay);
                break;
            case LightBlinkingType.AlwaysOn:
                turnOn();
                break;
            case LightBlinkingType.AlwaysOff:
                turnOff();
                break;
        }
    }

    private void turnOn()
    {
        MyTransform.localScale = Vector3.one;
        switch (blinkingType)
        {
            case LightBlinkingType.Blinking:
                CancelInvoke("turnOff");
                // A full blink cycle is timeOn plus timeOff, 1.3 s.
                Invoke("turnOff", timeOn);
                break;
            case LightBlinkingType.AlwaysOn:
                break;
            case LightBlinkingType.AlwaysOff:
                turnOff();
                break;
        }
    }

    private void turnOff()
    {
        MyTransform.localScale = Vector3.zero;
        switch (blinkingType)
        {
            case LightBlinkingType.Blinking:
                CancelInvoke("turnOn");
                Invoke("turnOn", timeOff);
                break;
            case LightBlinkingType.AlwaysOn:
                // AlwaysOn turns straight back on, so a stray turnOff cannot leave it hidden.
                turnOn();
                break;
            case LightBlinkingType.AlwaysOff:
                break;
        }
    }
}
