using UnityEngine;
[RequireComponent(typeof(ChopperController))]
public class ExhaustGasses : MonoBehaviour {

    //script for when the engine is on, to spawn the gasses from “start” to “down”
    private ChopperController chopperScript;
    public float motorInput;
    public ParticleSystem[] ExhaustGas;
	// Use this for initialization
	void Start () {
        chopperScript = GetComponent<ChopperController>();
	}
	
	// Update is called once per frame
	void Update () {
        motorInput = chopperScript.motorInput;

        if (chopperScript.engineRunning && ExhaustGas.Length > 0)
        {
            for (int i = 0; i < ExhaustGas.Length; i++)
            {
                if (chopperScript.myBody.velocity.magnitude < 15 && motorInput < 0.25f)
                {
                    ExhaustGas[i].Play();
                }
            }
        }
	}
}
