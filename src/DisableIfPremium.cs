/*
 * In Premium builds, turns off this object's Button component if there is one; in other builds,
 * disables this script itself.
 */
using UnityEngine;

public class DisableIfPremium : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if (TGBuildConfig.BUILD_TYPE == TGBuildType.Premium) {
			if(gameObject.GetComponent<UnityEngine.UI.Button>() != null){
				gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
			}
		}
		else{
			this.enabled = false;
		}
	}
	
}
