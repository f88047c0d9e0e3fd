/*
 * Applies the saved graphics quality level, or 6 when none is saved, stores new choices from the
 * toggles, and checks each toggle whose name starts with the level number.
 */
using UnityEngine;
using UnityEngine.UI;
public class QualityManager : MonoBehaviour {

	public Toggle[] toggles;
	int actualQuality = 6;


	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("USER_QUALITY_CHOOSEN"))
		{
			actualQuality = PlayerPrefs.GetInt("USER_QUALITY_CHOOSEN");
		}
		UpdateQuality();
	}

	public void TogglePressed(int quality)
	{
		actualQuality = quality;
		PlayerPrefs.SetInt("USER_QUALITY_CHOOSEN",actualQuality);
		PlayerPrefs.Save();
		UpdateQuality();
	}



	void UpdateQuality()
	{
        Debug.Log("actualQuality" + actualQuality);
		for(int i = 0 ; i < toggles.Length;i++)
		{
			// This is a prefix match, so level 1 would also check a toggle named "10…".
			toggles[i].isOn = toggles[i].name.StartsWith(actualQuality.ToString());
		}
        QualitySettings.SetQualityLevel(actualQuality, true);
	}

}
