/*
 * Renders a string as sprite glyphs in UI: each line becomes a child holding a
 * HorizontalLayoutGroup, each character becomes an Image from a shared UIBitmapFontController, and
 * this object's VerticalLayoutGroup stacks the lines. The text, color and spacing setters route
 * through UpdateText, UpdateColor and UpdateSpacing, which rebuild or restyle those children. Old
 * glyph objects are parked under the controller's transform, where GetSprite reuses them, so the
 * two classes share that pool. Alpha lives on the CanvasGroup and is animated by
 * UIBitmapFontCrossFade.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(VerticalLayoutGroup))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(UIBitmapFontCrossFade))]
public class UIBitmapFont : MonoBehaviour
{
	public UIBitmapFontController fontController;
	[HideInInspector]
	public int fontIndex;

	[HideInInspector]
	public VerticalLayoutGroup layoutGroup;
	[HideInInspector]
	public ContentSizeFitter contentFilter;
	[HideInInspector]
	public CanvasGroup canvasGroup;
	[HideInInspector]
	public UIBitmapFontCrossFade crossFade;
	[SerializeField, HideInInspector]
	private string _text = string.Empty;

	[SerializeField, HideInInspector]
	private Color _color = Color.white;

	[SerializeField, HideInInspector]
	private Vector2 _spacing = Vector2.zero;

	/// <summary>
	/// Applied both to the whole text and to each line; space is not in the list, so spaces survive
	/// and are drawn only if the font has a sprite for them.
	/// </summary>
	[HideInInspector]
	public char[] charsToTrim = {'\t', '\r', '\a','\b', '\f', '\v', '\f', '\n'};	

	[SerializeField, HideInInspector]
	public string text{
		get {
			return _text;
		}
		// UpdateText compares the incoming value against the stored _text, so it must run before
		// the field is overwritten, or the change check would see equal strings and skip the
		// rebuild.
		set {
			UpdateText (value);
			_text = value;
		}
	}

	[SerializeField, HideInInspector]
	public Color color{
		get {
			return _color;
		}
		// Same ordering as text: UpdateColor acts only when the stored color differs from the new
		// one.
		set {
			UpdateColor (value);
			_color = value;
		}
	}

	[SerializeField, HideInInspector]
	public Vector2 spacing{
		get {
			return _spacing;
		}
		set {
			UpdateSpacing (value);
			_spacing = value;
		}
	}	
	
	/// <summary>
	/// Each component is looked up or added only when its field is empty, and its settings are
	/// applied only on that path, so an already-assigned reference keeps its saved settings.
	/// </summary>
	void Awake ()
	{
		if (fontController == null) {
			fontController = (UIBitmapFontController)FindObjectOfType (typeof(UIBitmapFontController));
			if (fontController == null) {
				GameObject holder = new GameObject ("UIBitmapFontController");
				fontController = holder.AddComponent<UIBitmapFontController> ();
			}
		}

		if (layoutGroup == null) {
			layoutGroup = GetComponent<VerticalLayoutGroup> ();
			if (layoutGroup == null) {
				layoutGroup = gameObject.AddComponent<VerticalLayoutGroup> ();
			}

			layoutGroup.childForceExpandHeight = false;
			layoutGroup.childForceExpandWidth = false;
			layoutGroup.childAlignment = TextAnchor.UpperCenter;
		}

		if (contentFilter == null) {
			contentFilter = GetComponent<ContentSizeFitter> ();
			if (contentFilter == null) {
				contentFilter = gameObject.AddComponent<ContentSizeFitter> ();
			}

			contentFilter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			contentFilter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		}

		if (canvasGroup == null) {
			canvasGroup = GetComponent<CanvasGroup> ();
			if (canvasGroup == null) {
				canvasGroup = gameObject.AddComponent<CanvasGroup> ();
			}
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			canvasGroup.ignoreParentGroups = true;
		}

		if (crossFade == null) {
			crossFade = GetComponent<UIBitmapFontCrossFade> ();
			if (crossFade == null) {
				crossFade = gameObject.AddComponent<UIBitmapFontCrossFade> ();	
			}
		}

	}

	void Start ()
	{

	}

	/// <summary>
	/// No rebuild happens when the current or new text is null or the two are equal, unless
	/// forceUpdate is set. Example: a tab, AB, a newline, C and a newline trims to AB, newline, C,
	/// which splits into two rows with two and one glyphs; a character with no sprite in the chosen
	/// font is skipped.
	/// </summary>
	public void UpdateText (string newText, bool forceUpdate = false)
	{
		if ((_text != null && newText != null && _text != newText) || forceUpdate) {
			if (fontController == null) {
				fontController = (UIBitmapFontController)FindObjectOfType (typeof(UIBitmapFontController));
			}
			_text = newText;

			// Walks backward because SetParent removes each glyph from its row and would shift
			// forward indices. Glyphs are moved under the controller before their row is
			// destroyed, so the deferred Destroy does not take them with it.
			for (int i = (transform.childCount - 1); i > -1; i--) {
				for (int j = (transform.GetChild (i).childCount - 1); j > -1; j--) {
					transform.GetChild (i).GetChild (j).gameObject.SetActive (false);
					transform.GetChild (i).GetChild (j).SetParent (fontController.transform, false);
				}
				GameObject.Destroy (transform.GetChild (i).gameObject);
			}

			string[] lines = newText.Trim(charsToTrim).Split ('\n');

			for (int i = 0; i < lines.Length; i++) {
				lines [i] = lines [i].Trim (charsToTrim);
				GameObject horGroupHolder = new GameObject ();
				horGroupHolder.AddComponent<RectTransform> ();
				HorizontalLayoutGroup newHorGroup = horGroupHolder.AddComponent<HorizontalLayoutGroup> ();

				newHorGroup.childForceExpandHeight = false;
				newHorGroup.childForceExpandWidth = false;
				newHorGroup.childAlignment = TextAnchor.UpperCenter;
				newHorGroup.spacing = _spacing.x;

				horGroupHolder.transform.SetParent (transform, false);
				for (int j = 0; j < lines [i].Length; j ++) {
					Transform sprite = fontController.GetSprite (lines [i] [j], fontIndex, _color);
					if (sprite != null) {
						sprite.transform.SetParent (horGroupHolder.transform, false);
					}
				}

			}
		}
	}

	/// <summary>
	/// Line gap goes on the vertical group and letter gap on each row; rows built later by
	/// UpdateText copy only the x value.
	/// </summary>
	public void UpdateSpacing (Vector2 _newSpacing)
	{
		_spacing = _newSpacing;
		layoutGroup.spacing = _spacing.y;
		for (int i = 0; i < transform.childCount; i++) {
			(transform.GetChild (i).GetComponent<HorizontalLayoutGroup> ()).spacing = _spacing.x;
		}

	}

	public void UpdateColor (Color _newColor)
	{
		if (_color != _newColor) {
			if (canvasGroup == null) {
				canvasGroup = GetComponent<CanvasGroup> ();
			}
			_color = _newColor;
			canvasGroup.alpha = _newColor.a;
			for (int i = 0; i < transform.childCount; i++) {
				for (int j = 0; j < transform.GetChild (i).childCount; j++) {
					transform.GetChild (i).GetChild (j).GetComponent<Image> ().color = _newColor;
				}
			}
		}
	}

	/// <summary>
	/// Glyph images fade RGB only, passing false for alpha, because alpha is faded once on the
	/// canvas group when useAlpha is set. Neither cross-fade updates the stored _color.
	/// </summary>
	public void CrossFadeColor (Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
	{

		if (canvasGroup == null) {
			canvasGroup = GetComponent<CanvasGroup> ();
		}
		if (useAlpha) {
			CrossFadeAlpha (targetColor.a, duration, ignoreTimeScale);
		}
		for (int i = 0; i < transform.childCount; i++) {
			for (int j = 0; j < transform.GetChild (i).childCount; j++) {
				transform.GetChild (i).GetChild (j).GetComponent<Image> ().CrossFadeColor (targetColor, duration, ignoreTimeScale, false);
			}
		}
	}

	public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
	{
		if (canvasGroup == null) {
			canvasGroup = GetComponent<CanvasGroup> ();
		}

		crossFade.CrossFadeAlpha (canvasGroup, alpha, duration, ignoreTimeScale);
	}
}
