using UnityEngine;

public class TGME109 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
