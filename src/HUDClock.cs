/*
 * Shows the sky's time of day as a 12-hour clock, refreshed once more than 60 seconds of frame
 * time have built up. delay starts at 60, so the first Update after Start already refreshes the
 * text.
 */
using UnityEngine;
using TMPro;
using System.Text;

public class HUDClock : MonoBehaviour {

    private TOD_Sky skydome;
    public TextMeshProUGUI textoClock;
    private int hora;
    private float delay;
    private string amPm;
    private float minFact;
    private int minuto;
    private StringBuilder timeStringBuilder;

    // Use this for initialization
    void Start() {
        skydome = TOD_Sky.Instance;
        delay = 60;
        timeStringBuilder = new StringBuilder(16, 16);
    }

    // Update is called once per frame
    void Update() {
        delay += Time.deltaTime;
        if (delay > 60) {
            delay = 0;
            hora = (int)skydome.Cycle.Hour;
            minFact = (skydome.Cycle.Hour - hora);
            // The *100 and /100 cancel, leaving the fraction times 60. Hour 14.75 gives hora 14
            // and minuto 45, shown as 2:45 PM.
            minuto = (int)((minFact * 100f) * 60f / 100);
            if (hora >= 12) {
                amPm = " PM";
                hora -= 12;
            } else {
                amPm = " AM";
            }
            // Hour 0 becomes 12 AM, and hour 12, reduced to 0 above, becomes 12 PM.
            if (hora == 0) {
                hora = 12;
            }

            timeStringBuilder.Clear();
            timeStringBuilder.Concat(hora);
            timeStringBuilder.Append(":");
            timeStringBuilder.Concat(minuto, 2);
            timeStringBuilder.Append(amPm);
            textoClock.SetText(timeStringBuilder);

        }
    }
}
