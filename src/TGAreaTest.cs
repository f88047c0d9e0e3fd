/*
 * Logs the world-space surface area and volume of the attached mesh once at start, using the
 * shared static helpers with the object's own transform.
 */
using UnityEngine;

public class TGAreaTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MeshFilter mf = GetComponent<MeshFilter> ();
		float Area = TGStaticsAndTools.AreaOfAMesh (mf.mesh,mf.transform);
		float Volume = TGStaticsAndTools.VolumeOfMesh (mf.mesh,mf.transform);
		print ("Area: " + Area);
		print ("Volume: " + Volume);
	}
}
