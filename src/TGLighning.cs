using UnityEngine;

public class TGLighning : MonoBehaviour {

	public Light light;

	private int ctd;

	// Use this for initialization
	void Start () {
		transform.localPosition = Vector3.zero;
		int posX = Random.Range (100, 300);
		int posZ = Random.Range (150, 350);
		transform.Translate(posX % 2 == 0? -posX : posX, Random.Range(0, 100), posZ % 2 == 0? -posZ : posZ) ;
		ctd = Random.Range (2, 5);
	}
	
	// Update is called once per frame
	void Update () {
		ctd--;
		if (ctd < 0) {
			Destroy (gameObject);
		}
	}
}
