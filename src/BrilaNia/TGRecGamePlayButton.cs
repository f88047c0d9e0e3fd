/*
 * Wires a UI Button to gameplay recording. While enabled, it listens for social information
 * updates from BrilaNia, and when enabled and when one arrives it asks BrilaNia.RecordGameplay whether recording is
 * available. If it is, clicking opens the recorder at cameraPosition. If not, the button is made
 * non-interactable or hidden according to ifRecodingNotSupported, and this component disables
 * itself. OnDisable drops the event subscription and every click listener on the Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGRecGamePlayButton : MonoBehaviour
{
	public enum ButtonStyle
	{	
		HIDE_BUTTON,	//Hide button if recording is not supported.
		DISABLE_BUTTON	//Disable button if recording is not supported.
	}

	public TGRecGamePlay.TGRecGamePlayPosition cameraPosition;	//Position where the recording window will show up.
	public ButtonStyle ifRecodingNotSupported;	//Button behavior when recording is not supported.

	void Start()
	{

	}

 	void OnEnable()
	{
		if(BrilaNia.Social != null)
		{
			BrilaNia.Social.onUpdatedSocialInformation += this.onUpdatedSocialInformation;
			UpdateButtonState(BrilaNia.RecordGameplay.RecordingAvailable());
		}

	}

	void onUpdatedSocialInformation (Texture2D userAvatar, string userName) 
	{
		UpdateButtonState(BrilaNia.RecordGameplay.RecordingAvailable());

	}

	/// <summary>
	/// Needs a Button component on the same GameObject, because GetComponent is called here on
	/// every update and its result is used without a null check.
	/// </summary>
	void UpdateButtonState (bool recordingAvailable) 
	{
		//Initiatize delegate.
		Button recordingButton = GetComponent<Button>();

		//Changing button behavior if recording is available.
		if(recordingAvailable)
		{	//Delegate button function that will open the recorder.
			recordingButton.onClick.RemoveAllListeners();
			recordingButton.onClick.AddListener(() => {StartRecording();});
		}
		else
		{	//Modify button behavior when recording is not supported.
			if (ifRecodingNotSupported == ButtonStyle.DISABLE_BUTTON) {
				//Disable button.
				recordingButton.interactable = false;
			} else {
				//Hide button.
				recordingButton.gameObject.SetActive(false);
			}
			//Disable this script functionality.
			this.enabled = false;
		}
	}

	void OnDisable()
	{	
		if(BrilaNia.Social != null)
		{
			BrilaNia.Social.onUpdatedSocialInformation -= this.onUpdatedSocialInformation;

		}

		//Free memory: release delegate.
		GetComponent<Button>().onClick.RemoveAllListeners();
	}

	void StartRecording()
	{
		//Open Recording UI interface.
		BrilaNia.RecordGameplay.ShowRecGamePlay(cameraPosition);
	}
}
