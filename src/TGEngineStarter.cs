/*
 * Drives the engine-start panel, where each engine has an RPM bar, a value label, a start button
 * and a switch. While a start button is held, FixedUpdate raises that engine's RPM and turns the
 * engine on at 70. Otherwise RPM decays, and a switch turned off shuts its engine down. Work only
 * begins after aircraftOnScene has matched the panel to the aircraft's engine count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TGEngineStarter : TGAircraftDependency
{
    public Image[] imgRPM;
    public TextMeshProUGUI[] rpmValues;
    public TGButtonSwitch[] manualStarter;
    public RectTransform[] buttonsStartEngine;

    [HideInInspector]
    public int[] rpms;
    bool scriptHasStarted = false;
    int ctd, engineStarting = 0;
    private bool startingEngine = false;

    int qtdeEngines = 1;

    public override void aircraftOnScene()
    {
        scriptHasStarted = true;
        qtdeEngines = TGAircraft.aircraft.engineManager.engines.Length;
        for (int i = 0; i < imgRPM.Length; i++)
        {
            // Panels beyond the aircraft's engine count are hidden, and later loops only visit the
            // first qtdeEngines entries.
            if (i >= qtdeEngines)
            {
                imgRPM[i].transform.parent.gameObject.SetActive(false);
                buttonsStartEngine[i].gameObject.SetActive(false);
                manualStarter[i].gameObject.SetActive(false);
            }
        }

        rpms = new int[manualStarter.Length];
        for (int i = 0; i < qtdeEngines; i++)
        {
            // Engines whose switch starts on begin running at 70 RPM; the others start at 0 and
            // off.
            rpms[i] = (manualStarter[i].isOn ? 70 : 0);
            rpmValues[i].text = "" + rpms[i];
            TGAircraft.aircraft.engineManager.engines[i].isOn = manualStarter[i].isOn;
        }
    }
    void FixedUpdate()
    {
        if (!scriptHasStarted)
            return;
        ctd++;
        // Updates run on every fifth physics step.
        if (ctd % 5 == 0)
        {
            if (startingEngine)
            {
                // Adds 5 RPM per update up to 100, so from 0 the engine reaches 70 and starts
                // after 14 updates, which is 70 physics steps.
                rpms[engineStarting] = rpms[engineStarting] + 5 > 100 ? 100 : rpms[engineStarting] + 5;
                rpmValues[engineStarting].text = ("" + rpms[engineStarting]);
				if (!TGAircraft.aircraft.engineManager.engines [engineStarting].starter.isPlaying)
					TGAircraft.aircraft.engineManager.engines [engineStarting].starter.Play ();
                if (rpms[engineStarting] >= 70 && !TGAircraft.aircraft.engineManager.engines[engineStarting].isOn)
                {
                    imgRPM[engineStarting].color = Color.green;
                    TGAircraft.aircraft.engineManager.engines[engineStarting].isOn = true;
                }
            }
            else
            {
				if (TGAircraft.aircraft.engineManager.engines [engineStarting].starter.isPlaying)
					TGAircraft.aircraft.engineManager.engines [engineStarting].starter.Stop ();
                for (int i = 0; i < qtdeEngines; i++)
                {
                    if (TGAircraft.aircraft.engineManager.engines[i].isOn)
                    {
                        // Running engines idle down to 70 and stopped ones run down to 0, one RPM
                        // per update.
                        if (rpms[i] > 70)
                            rpms[i] = rpms[i] - 1 ;
                    }
                    else
                    {
                        if (rpms[i] > 0)
                            rpms[i] = rpms[i] - 1;
                    }
                    rpmValues[i].text = ("" + rpms[i]);
                }

            }
            for (int i = 0; i < qtdeEngines; i++)
            {
                // A switch that is off drains one more RPM each update and stops a running engine,
                // turning its bar orange and playing the shutdown sound.
                if (!manualStarter[i].isOn)
                {
                    rpms[i] = rpms[i] - 1 < 0 ? 0 : rpms[i] - 1;
                    rpmValues[i].text = ("" + rpms[i]);
                    if (TGAircraft.aircraft.engineManager.engines[i].isOn)
                    {
                        imgRPM[i].color = new Color(1f, 0.64f, 0f);
                        TGAircraft.aircraft.engineManager.engines[i].isOn = false;
						if (!TGAircraft.aircraft.engineManager.engines [i].turningOff.isPlaying)
							TGAircraft.aircraft.engineManager.engines [i].turningOff.Play ();
					}
                }
                imgRPM[i].fillAmount = rpms[i] / 100f;
            }
        }
    }
    public void onClickStarted(int engine)
    {
        // Starting is ignored while the engine's switch is off; engineStarting keeps pointing at
        // this engine after release.
        if (manualStarter[engine].isOn)
        {
            engineStarting = engine;
            startingEngine = true;
        }
    }

    public void onClickEnded()
    {
        startingEngine = false;
    }
}
