/*
 * Shows a short on-screen message that fades in and then out. Start stores the instance in the
 * static tip field, so setText works only after that has run. changeText resets a frame counter
 * and sizes the background, and Update sets both alphas from that counter.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SaveGameMessage : MonoBehaviour {
	public static SaveGameMessage tip;

	public TextMeshProUGUI label;
	public RectTransform rectBKG;
	public Image imgBKG;

	private int ctd;

	void Start() {
		label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
		imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, 0);
		tip = this;
		// Starting the counter past both fade windows keeps the message hidden until the first
		// text arrives.
		ctd = 9999;
	}

	public static void setText(string texto) {
		tip.changeText(texto);
	}

	public void changeText(string texto) {
		label.text = texto;
		ctd = 0;

		int innerTextLength = texto.Length;
		// The background width depends on text length: up to 15 characters gives 900, under 30
		// gives 1200, otherwise 1900, so "Nothing to load." (16 characters) gets 1200.
		rectBKG.sizeDelta = new Vector2(innerTextLength <= 15 ? 900 : (innerTextLength < 30 ? 1200 : 1900), 150);
	}

	void Update() {
		ctd++;

		int tMostra = 12;
		int fadeIn = 150;
		int fadeOut = 200;

		// The counter counts frames, not seconds: the message fades in over frames 1–11, holds
		// until frame 200, then fades out until frame 350.
		if (ctd < tMostra) {
			float alpha = (float)ctd / (float)tMostra;
			alpha = ctd > (tMostra - 2) ? 1 : alpha;
			label.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
			imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
		}

		int endFadeOut = fadeOut + fadeIn;
		if (ctd > fadeOut && ctd <= endFadeOut) {
			float alpha = ((float)endFadeOut - (float)ctd) / fadeIn;
			alpha = ctd > (endFadeOut - 2) ? 0 : alpha;
			label.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
			imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
		}
	}
}
