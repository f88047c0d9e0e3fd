/*
 * Instructor tip popup that fades in, holds and fades out, counting frames rather than time.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FSHudTip : MonoBehaviour {
    public TextMeshProUGUI label;
    public RectTransform rectBKG;
    public Image imgBKG;
    public Image Instructor;
    int ctd;
    /// <summary>
    /// Set in Start; FSsetText needs an instance to have started first.
    /// </summary>
    public static FSHudTip tip;
    // Use this for initialization
    void Start () {
        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        imgBKG.color = new Color(imgBKG.color.r, imgBKG.color.g, imgBKG.color.b, 0);
        Instructor.color = new Color(Instructor.color.r, Instructor.color.g, Instructor.color.b, 0);
        tip = this;
        // A large count keeps the tip hidden until changeText resets it to 0.
        ctd = 9999;
    }

    public static void FSsetText(string texto)
    {
        tip.changeText(texto);
    }


    public void changeText(string texto)
    {
        label.text = texto;
        ctd = 0;
        int ln=texto.Length;
        // Background width depends on text length: up to 15 characters gives 900, 16 to 29 gives
        // 1200, and 30 or more gives 1700.
        rectBKG.sizeDelta = new Vector2(ln <= 15 ? 900 : ln<30?1200 : 1700, 150);
    }

    // Update is called once per frame
    void Update () {
        // Counts frames, so fade speed depends on frame rate.
        ctd++;
        int IN = 12;
        int FULL =150;
        int OUT=200;


        if(ctd < IN)
        {
            // Fade-in lasts 11 frames: at count 1 alpha is 1/12, and count 11 is forced to full
            // alpha.
            float a = ((float)ctd) / ((float)IN);
            a = ctd > IN - 2 ? 1 : a;
            label.color = new Color(label.color.r, label.color.g, label.color.b, a);
            imgBKG.color = new Color(imgBKG.color.r, imgBKG.color.g, imgBKG.color.b, a);
            Instructor.color = new Color(Instructor.color.r, Instructor.color.g, Instructor.color.b, a);

        }

        int fadeOutEnd = OUT +FULL;
        if (ctd>OUT && ctd<= fadeOutEnd)
        {
            // Holds until frame 200, then fades over 150 frames: at count 275 alpha is (350 - 275)
            // / 150 = 0.5, and counts 349 and 350 are forced to 0.
            float a = ((float)(fadeOutEnd) - (float)ctd) / (float)FULL;
            a = ctd > fadeOutEnd - 2 ? 0 : a;
            label.color = new Color(label.color.r, label.color.g, label.color.b, a);
            imgBKG.color = new Color(imgBKG.color.r, imgBKG.color.g, imgBKG.color.b, a);
            Instructor.color = new Color(Instructor.color.r, Instructor.color.g, Instructor.color.b, a);

        }
    }
}
