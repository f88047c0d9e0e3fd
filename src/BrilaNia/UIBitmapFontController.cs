/*
 * Supplies sprite glyphs to UIBitmapFont: each FontType maps character codes to sprites, and the
 * controller turns a requested character into a configured Image object, reusing objects parked
 * under its own transform before creating new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FontType
{
	public string fontName;
	public Sprite[] fontCharacters;
	public Dictionary<char, Sprite> dict;

	/// <summary>
	/// Each sprite's name must be a decimal character code, so a sprite named 65 maps to 'A';
	/// int.Parse throws on other names, and Dictionary.Add throws on a repeated code.
	/// </summary>
	public void CreateDictionary ()
	{
		dict = new Dictionary<char, Sprite> ();
		for (int i = 0; i < fontCharacters.Length; i++) {
			if (fontCharacters [i] != null) {
				dict.Add (((char)int.Parse (fontCharacters [i].name)), fontCharacters [i]);
			}
		}
	}
}

public class UIBitmapFontController: MonoBehaviour
{
	public FontType[] fonts;

	void Start ()
	{

	}

	public string[] GetFontNames ()
	{
		string[] ret = new string[fonts.Length];
		for (int i = 0; i < ret.Length; i++) {
			ret [i] = fonts [i].fontName;
		}
		return ret;
	}

	/// <summary>
	/// Returns null for an out-of-range font index or an unmapped character, and builds the
	/// dictionary on first use. The pivot is the sprite's pixel pivot divided by its texture rect
	/// size, so a pivot of (8, 4) in a 16 by 16 rect gives (0.5, 0.25).
	/// </summary>
	public Transform GetSprite (char character, int fontIndex, Color color)
	{		
		if (fonts == null || fonts.Length == 0 || fontIndex < 0 || fontIndex >= fonts.Length) {
			return null;
		}
		if (fonts [fontIndex].dict == null) {
			fonts [fontIndex].CreateDictionary ();
		}
		if (!fonts [fontIndex].dict.ContainsKey (character)) {
			return null;
		}

		GameObject sourceObject = null;
		//if we have some childObjects, lets use them first
		if (transform.childCount > 0) {
			sourceObject = transform.GetChild (0).gameObject;	
		} else {
			//no childrens so create new
			sourceObject = new GameObject ();
			sourceObject.AddComponent<RectTransform> ();
			sourceObject.AddComponent<CanvasRenderer> ();
		}

		Image image = sourceObject.GetComponent<Image> ();
		if (image == null) {
			image = sourceObject.AddComponent<Image> ();
		}
		image.raycastTarget = false;
		image.preserveAspect = true;

		image.sprite = fonts [fontIndex].dict [character];
		image.color = color;

		RectTransform rectTrans = sourceObject.GetComponent<RectTransform> ();
		Vector2 pivot = fonts [fontIndex].dict [character].pivot;
		pivot.x = pivot.x / image.sprite.textureRect.size.x;
		pivot.y = pivot.y / image.sprite.textureRect.size.y;
		rectTrans.pivot = pivot;


		image.SetNativeSize ();	

		sourceObject.SetActive (true);
		return sourceObject.transform;
	}
}
