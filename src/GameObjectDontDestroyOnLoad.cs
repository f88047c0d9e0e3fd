using UnityEngine;

public class GameObjectDontDestroyOnLoad : MonoBehaviour {
    public AudioSource audioSource;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}
		
}
