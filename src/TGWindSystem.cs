using UnityEngine;

public class TGWindSystem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void findAircraft() {

	}

	void turbulence () {

	}
	// Update is called once per frame
	void Update () {
		
	}
}
