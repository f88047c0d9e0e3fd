/*
 * Shows short messages in a fading box, reachable from anywhere through the static setText.
 * setText forwards to the last instance that ran Start and does nothing during FS missions. Timing
 * is counted in frames, not seconds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HUDTip : MonoBehaviour {
    public static HUDTip tip;
    public TextMeshProUGUI label;
    public RectTransform rectBKG;
    public Image imgBKG;
    int ctd;

    private void Start() {
        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        // The background takes the label's RGB with alpha 0, here and in both fades.
        imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        tip = this;
        // A large count keeps Update outside both fade windows until the first message arrives.
        ctd = 9999;
    }

    public static void setText(string texto) {
        if (TGGameManager.isFsMission==false) {
            tip.changeText(texto);
        }
    }

    public void changeText(string texto) {
        label.text = texto;
        ctd = 0;

       int tam = texto.Length;
        // Width by length: up to 15 characters gives 900, 16 to 29 gives 1200, and 30 or more
        // gives 1900.
        rectBKG.sizeDelta = new Vector2((tam <= 15) ? 900 : (tam < 30) ? 1200 : 1900, 150);
        
    }

    private void Update() {
        ctd++;

        int inTip = 12;
        int secTip = 150;

        int count = 200;

        // Fades in over frames 1 to 11, e.g. frame 6 is alpha 0.5, with frame 11 forced to full.
        if (ctd < inTip) {
            float alfa = (float) ctd / (float)inTip;
            alfa = (ctd > inTip -2) ? 1 : alfa;
            label.color = new Color(label.color.r, label.color.g, label.color.b, alfa);
            imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, alfa);
        }

        int goMax = count + secTip;
        // Stays fully visible until frame 200, then fades out over frames 201 to 350, e.g. frame
        // 275 is alpha 0.5; at 60 fps the whole tip lasts about 6 s.
        if (ctd > count && ctd <= goMax) {
            float alfa = ((float) goMax - (float) ctd) / ((float) secTip);
            alfa = (ctd > goMax - 2) ? 0 : alfa;
            label.color = new Color(label.color.r, label.color.g, label.color.b, alfa);
            imgBKG.color = new Color(label.color.r, label.color.g, label.color.b, alfa);
        }
    }
}
