/*
 * Pushes each window onto the back button's stack whenever it is enabled. On back, it either
 * deactivates the window or, with SpecialExit, runs BackClick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeviceBackButton : MonoBehaviour {

	public bool SpecialExit;

	void OnEnable () {
		if(SceneManager.GetActiveScene().name == "GameScene" && this.gameObject.name == "CanvasGPS(Clone)")
		{
			return;
		}

		if(FindObjectOfType<ButtonBackScript>() != null)
			FindObjectOfType<ButtonBackScript>().OpenedObject.Add(this.gameObject);
	}

	public void Close()
	{
		if(!SpecialExit)
			this.gameObject.SetActive(false);
		else
		{
			FindObjectOfType<ButtonBackScript>().BackClick();
		}
	}
}
