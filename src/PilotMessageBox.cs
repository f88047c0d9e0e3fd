/*
 * While the box is visible, new messages are queued. When it is disabled, the most recently queued
 * message is shown and the box is reactivated a frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TMPro;

public class PilotMessageBox : MonoBehaviour {

    public TextMeshProUGUI textmesh;
	public List<string> messagesToShow = new List<string>();

    public void ShowMessage(string message)
    {
		if (gameObject.activeSelf) 
		{
			messagesToShow.Add(message);
			return;
		} 
		else 
		{
			gameObject.SetActive(true);
			textmesh.text = message;
		}
    }

	void OnDisable()
	{
		if (messagesToShow.Count > 0) 
		{
			textmesh.text = messagesToShow[messagesToShow.Count-1];
			messagesToShow.RemoveAt(messagesToShow.Count-1);
			// The coroutine runs on another object because an inactive one cannot start
			// coroutines.
			FindObjectOfType<ButtonBackScript>().StartCoroutine(Reenable());
		}
	}

	IEnumerator Reenable()
	{
		yield return null;
		gameObject.SetActive (true);
	}
}
