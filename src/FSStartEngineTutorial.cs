/*
 * Walks the player through starting an engine by showing one Sequences object per step and moving
 * on when the watched control changes. Update polls the step chosen by count: an Engine HUD button
 * is pressed, any switch in that button's gaveta is turned on, any engine rpm reaches 70 or more,
 * a Control button is pressed, and then the rudder value becomes nonzero. UpdateTutorialInfos
 * hides the current step, shows the next one and destroys this object after the last. savedindex
 * carries the pressed button forward, so the later lookups search that button's gaveta.
 */
using UnityEngine;
using System.Collections;

public class FSStartEngineTutorial : MonoBehaviour {

    public GameObject[] Sequences;
    int count;
    HUDButtonAba[] btns;
    int savedindex;

    TGButtonSwitch[] btnSwitch;
    TGEngineStarter engineStarter;
    HUDRudder hudRudder;

	void Start () {
        HUDAbasController hudAbas = FindObjectOfType<HUDAbasController>();
        btns = hudAbas.GetComponentsInChildren<HUDButtonAba>();
        StartCoroutine(StartDelay());
	}

    /// <summary>
    /// Shows the first step only after 10 seconds, and only if the player has not already advanced;
    /// if a step was completed earlier, Sequences[0] is never shown.
    /// </summary>
    IEnumerator StartDelay ()
    {
        yield return new WaitForSeconds(10f);
        if (count == 0)
            Sequences[0].SetActive(true);
    }

    void UpdateTutorialInfos ()
    {
        Sequences[count].SetActive(false);
        count++;

        if (count < Sequences.Length)
        {
            Sequences[count].SetActive(true);
        }
        else
        {
            Destroy(gameObject);
        }
    }
  
	void Update () {
        if (count == 0)
        {
            for (int i = 0; i < btns.Length; i++) 
            {
                if (btns[i].gameObject.name.IndexOf("Engine") >= 0 && btns[i].isButtonPressed)
                {
                    savedindex = i;
                    UpdateTutorialInfos();
                }
            }
        }
        else if (count == 1)
        {
            // The switches are found on the first frame of this step, from the gaveta of the
            // Engine button saved in step 0. An empty result is searched again every frame.
            if (btnSwitch == null || btnSwitch.Length == 0)
            {
                btnSwitch = btns[savedindex].gaveta.GetComponentsInChildren<TGButtonSwitch>();
            }
            for (int i = 0; i < btnSwitch.Length; i++)
            {
                if (btnSwitch[i].isOn)
                {
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 2)
        {
            if (engineStarter == null)
            {
                engineStarter = btns[savedindex].gaveta.GetComponent<TGEngineStarter>();
            }
            // Any one engine reaching 70 rpm is enough to end this step.
            for (int i = 0; i < engineStarter.rpms.Length; i++)
            {
                if (engineStarter.rpms[i] >= 70)
                {
                    UpdateTutorialInfos();
                    break;
                }
            }
        }
        else if (count == 3)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                if (btns[i].gameObject.name.IndexOf("Control") >= 0 && btns[i].isButtonPressed)
                {
                    savedindex = i;
                    UpdateTutorialInfos();
                }
            }
        }
        else if (count == 4)
        {
            // Cached on first use from the Control button saved in step 3.
            if (hudRudder == null)
            {
                hudRudder = btns[savedindex].gaveta.GetComponent<HUDRudder>();
            }
            if (hudRudder.rudderValue != 0)
            {
                UpdateTutorialInfos();
            }
        }
		
	}
}
