using UnityEngine;

public class HideVideoOnTutorial : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        gameObject.SetActive(!TGGameManager.isTutorial);
	}
}
