/*
 * Runs in edit mode as well as in play. Ticking execute makes the next Update clear the flag and
 * set alpha to zero on Images found under this object whose sprite name contains
 * "hud_transparent", in any letter case, printing each one's name. findNullSprite logs Images that
 * have no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TGFixTransparent : MonoBehaviour {
	public bool execute;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (execute) {
			execute = false;
			Image[] imgs = GetComponentsInChildren<Image>();
			findTransparentSprite(imgs);
			print ("- Terminou -");
		}
	}

	public void findTransparentSprite(Image[] imgs){

		for (int i = 0; i < imgs.Length; i++) {
			if (imgs [i].sprite != null && imgs [i].sprite.name.ToLower ().IndexOf ("hud_transparent") >= 0) {
				print (imgs [i].gameObject.name);
				Color newColor = imgs [i].color;
				newColor.a = 0f;
				imgs [i].color = newColor;
			}
		}
	}

	public void findNullSprite(Image[] imgs){

		for (int i = 0; i < imgs.Length; i++) {
			if (imgs [i].sprite == null) {
				print (imgs [i].gameObject.name);
			}
		}
	}
}
