/*
 * Runs in edit mode as well as in play. Ticking execute makes the next Update clear the flag and
 * call findRaycastTargets. The other public methods print each listed object's mesh volume,
 * recolour child UIBitmapFont texts, and rewrite every UIBitmapFont's text.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Teste : MonoBehaviour {
	public bool execute;

	public GameObject[] toCalculateMass;
	public Transform transfTeste;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (execute) {
			execute = false;
			findRaycastTargets();
		}
	}

	public void findRaycastTargets()
	{
	}


	public void calcularAsMassas(){
		for(int i = 0 ; i < toCalculateMass.Length; i++){
			Mesh mesh = toCalculateMass [i].GetComponent<MeshFilter> ().mesh;
			// When transfTeste is set, it supplies the transform for every mesh instead of each
			// object's own.
			float toImprime = TGStaticsAndTools.VolumeOfMesh (mesh, transfTeste == null? toCalculateMass [i].transform : transfTeste); 
			print (toCalculateMass [i].name + " " + toImprime);
		}
	}

	public void mudarAsCores(){
		UIBitmapFont[] objs = GetComponentsInChildren<UIBitmapFont> ();
		for (int a = 0; a < objs.Length; a++) {
			objs[a].color = new Color(0, 255, 0);
		}
	}


	public void recriarOsTextos(){
		UIBitmapFont[] objs = FindObjectsOfType<UIBitmapFont> ();
		for (int j = 0; j < objs.Length; j++) {
			objs[j].text += " ";
		}

		// This second pass strips the space added above, so each text ends unchanged but is
		// assigned twice.
		for (int j = 0; j < objs.Length; j++) {
			objs[j].text = objs [j].text.Substring (0, objs [j].text.Length - 1);
		}
	}

}
