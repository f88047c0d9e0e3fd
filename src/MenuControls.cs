/*
 * A settings panel for flight controls: it switches between accelerometer and joystick modes and
 * mirrors slider values into fill bars, percentage labels and TGAircraftFacade. Start writes
 * defaults of 1.0 on first run, loads the saved values and applies the saved mode. Settings are
 * persisted only by onResume; onBack closes without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuControls : MonoBehaviour {

	public GameObject painelControl;
	public GameObject verticalTilt;
	public GameObject horizontalTilt;
	public GameObject sensivity;

	public Slider sliderHorizontal;
	public Slider sliderVertical;
	public Slider sliderSensivity;
	public Image barHorizontal;
	public Image barVertical;
	public Image barSensivity;

	public Image accNormal,accSelected,joystickNormal,joystickSelected;

	public UIBitmapFont lblHorizontal;
	public UIBitmapFont lblVertical;
	public UIBitmapFont lblSensivity;

	bool isAcelerometer = true;
	int ctdSound = 0;

	void Start () {
		// 6969 marks that defaults were written; any other stored value, including the missing-key
		// 0, resets all three settings to 1.0.
		int virgin = PlayerPrefs.GetInt ("CONTROLS_IS_VIRGIN");
		if(virgin != 6969)
		{
			PlayerPrefs.SetInt("CONTROLS_IS_VIRGIN",6969);
			PlayerPrefs.SetFloat("CONTROLS_VERTICAL_TILT",1.0f);
			PlayerPrefs.SetFloat("CONTROLS_HORIZONTAL_TILT",1.0f);
			PlayerPrefs.SetFloat("CONTROLS_SENSIVITY_JOYSTICK",1.0f);
		}
		int modeSelected = PlayerPrefs.GetInt ("CONTROLS_SET");
		loadValues ();
		if(modeSelected == 0)
			changeControl (true);
		else
			changeControl (false);
	}

	/// <summary>
	/// This frame counter only mutes the click sound for the first 500 frames, so the changeControl
	/// call from Start stays silent.
	/// </summary>
	void Update () {
		ctdSound++;
	}

	void loadValues()
	{
		float v = PlayerPrefs.GetFloat ("CONTROLS_VERTICAL_TILT");
		float h = PlayerPrefs.GetFloat ("CONTROLS_HORIZONTAL_TILT");
		float s = PlayerPrefs.GetFloat ("CONTROLS_SENSIVITY_JOYSTICK");
		// The sensitivity slider is not set here; changeControl fills it from the facade
		// afterwards.
		sliderVertical.value = v;
		sliderHorizontal.value = h;
		TGAircraftFacade.setVerticalTilt (v);
		TGAircraftFacade.setHorizontalTilt (h);
		TGAircraftFacade.setSensivityJoystick (s);
	}
	void saveValues()
	{
		PlayerPrefs.SetInt ("CONTROLS_SET", isAcelerometer ? 0 : 1);
		PlayerPrefs.SetFloat ("CONTROLS_VERTICAL_TILT", sliderVertical.value);
		PlayerPrefs.SetFloat ("CONTROLS_HORIZONTAL_TILT", sliderHorizontal.value);
		PlayerPrefs.SetFloat ("CONTROLS_SENSIVITY_JOYSTICK", TGAircraftFacade.getSensivityJoystick ());
	}

	public void onChangeHorizontalTilt()
	{
		barHorizontal.fillAmount = sliderHorizontal.value;
		TGAircraftFacade.setHorizontalTilt (sliderHorizontal.value);
		// The label shows a truncated percentage, e.g. 0.756 gives "75 %".
		lblHorizontal.text = ((int)(sliderHorizontal.value*100.0f))+" %";
	}
	
	public void onChangeVerticalTilt()
	{
		barVertical.fillAmount = sliderVertical.value;
		TGAircraftFacade.setVerticalTilt (sliderVertical.value);
		lblVertical.text = ((int)(sliderVertical.value*100.0f))+" %";
	}
	
	public void onChangeSensivity()
	{
		barSensivity.fillAmount = sliderSensivity.value;
		TGAircraftFacade.setSensivityJoystick (sliderSensivity.value);
		lblSensivity.text = ((int)(sliderSensivity.value*100.0f))+" %";
	}
	
	public void onBack()
	{
		// Closing removes this panel from the back-button stack by reference, whereas onResume
		// pops the last entry.
		FindObjectOfType<ButtonBackScript> ().OpenedObject.Remove (painelControl);
		painelControl.SetActive (false);	
	}
	public void onResume()
	{
		saveValues ();
		FindObjectOfType<ButtonBackScript> ().OpenedObject.RemoveAt (FindObjectOfType<ButtonBackScript> ().OpenedObject.Count - 1);
		painelControl.SetActive (false);	
	}

	public void changeControl(bool acelerometer)
	{
		if(ctdSound > 500)
		{
			HUDClickSound.playClickSound();
		}
		TGAircraftFacade.setUsingAcelerometer (acelerometer);
		isAcelerometer = acelerometer;
		accNormal.enabled = !acelerometer;
		joystickSelected.enabled = !acelerometer;
		accSelected.enabled = acelerometer;
		joystickNormal.enabled = acelerometer;
		verticalTilt.SetActive (acelerometer);
		horizontalTilt.SetActive (acelerometer);
		sensivity.SetActive (!acelerometer);

		sliderSensivity.value = TGAircraftFacade.getSensivityJoystick ();

		// The handlers are called directly so bars, labels and facade match the current sliders
		// after a mode switch.
		onChangeVerticalTilt ();
		onChangeHorizontalTilt ();
		onChangeSensivity ();
	}

}
