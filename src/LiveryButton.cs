/*
 * Represents one livery entry in the list. Selecting it saves the livery for its aircraft and
 * loads the matching airplane and opacity materials from Resources by family and livery name. It
 * puts them on the aircraft built by TGAircraftCreator and stores both paths in PlayerPrefs. In
 * flight school mode it then loads the flight school.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiveryButton : MonoBehaviour
{
    public Image liveryImage;
    public CanvasGroup myCanvasGroup;
    public string myAircraftName, myFamily;

    /// <summary>
    /// Only makes the button fully opaque at once.
    /// </summary>
    public void Initialize(int scrollPosition)
    {
        myCanvasGroup.alpha = 1f;
    }

    public IEnumerator Show(float delay)
    {

        yield return new WaitForSeconds(delay);

        // Adds 0.05 per frame, so a fade from 0 takes about 20 frames; the value is then clamped
        // to exactly 1.
        while (myCanvasGroup.alpha < 1)
        {
            myCanvasGroup.alpha += 0.05f;
            yield return new WaitForEndOfFrame();
        }

        myCanvasGroup.alpha = 1;
    }

    /// <summary>
    /// toggled is not read, so this runs the same way for on and off events.
    /// </summary>
    public void LiverySelected(bool toggled)
    {
        FSGoToFlightSchool.LastSelectedLiveryBtn = this;

        HUDClickSound.playClickSound();
        // The object name is the livery ID set by LiveryScrollManager, which reads this key back
        // to choose the selected button.
        PlayerPrefs.SetString("LAST_AIRPLANE_LIVERY_SELECTED_" + myAircraftName, gameObject.name);
        PlayerPrefs.Save();

        //SELECT PLANE METERIAL
        TGAircraftCreator tgAirCreator = FindObjectOfType<TGAircraftCreator>();


        // Example: family "A320" and livery "blue" give
        // "Aircraft/Materials/DIF_A320_blue_airplane".
        string airplane = "Aircraft/Materials/DIF_" + myFamily + "_" + gameObject.name + "_airplane";
        string opacity = "Aircraft/Materials/DIF_" + myFamily + "_" + gameObject.name + "_opacity";

        Material L_TempMat = Resources.Load(airplane) as Material;
        Material L_TempMatOpacity = Resources.Load(opacity) as Material;
        SkinnedMeshRenderer t_NewAircraft = tgAirCreator.airplane.GetComponent<SkinnedMeshRenderer>();
        // The airplane material is assigned as loaded, while the opacity material below is applied
        // only when it exists.
        if (t_NewAircraft)
        {
            t_NewAircraft.material = L_TempMat;
        }
        else
        {
            Debug.LogError("SkinnedMeshRenderer AIRPLANE not found for: " + myAircraftName);
        }

        SkinnedMeshRenderer t_Opacity = tgAirCreator.opacity.GetComponent<SkinnedMeshRenderer>();
        if (t_Opacity)
        {
            if (L_TempMatOpacity != null)
            {
                t_Opacity.material = L_TempMatOpacity;
            }
        }
        else
        {
            Debug.LogError("SkinnedMeshRenderer OPACITY not found for: " + myAircraftName);
        }

        if (L_TempMatOpacity != null)
        {
            L_TempMatOpacity.SetFloat("_ShadowIntensity", 0f);
            L_TempMatOpacity.SetFloat("_Lights", 1f);
        }

        if (L_TempMat != null)
        {
            L_TempMat.SetFloat("_Lights", 1f);
        }

        tgAirCreator.particleShuriken.SetActive(false);


        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", airplane);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", opacity);
        PlayerPrefs.Save();

        // The flag is cleared after loading, so later picks only change the livery.
        if (TGGameManager.isFsMission)
        {
            FindObjectOfType<FSGoToFlightSchool>().LoadFlightSchool();
            TGGameManager.isFsMission = false;
        }

        System.GC.Collect();
    }
}
