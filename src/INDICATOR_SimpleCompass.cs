/*
 * Scrolls a horizontal heading tape with three numbered marks and three middle marks. Setup spaces
 * the marks one step apart, where a step is half the span between the outer marks, and caches
 * their images. Update shifts all six marks by the fraction of the current 10° interval and hides
 * those outside ±step. Every 0.2 s, changeText writes tens of degrees into the labels from the
 * a0..a2 values that Update computes.
 */
using UnityEngine;
using UnityEngine.UI;

public class INDICATOR_SimpleCompass : TGAircraftDependency 
{
	public RectTransform simpleCompass0, simpleCompass1, simpleCompass2;
	public RectTransform simpleCompass0_middle, simpleCompass1_middle, simpleCompass2_middle;

	float maxSize;
	float step;
	float a0,a1,a2;

	UIBitmapFont texts0, texts1, texts2;
	Image[] imagensRects;
	RectTransform[] rectsRects;
	bool canExecute;

	//variaveis separadas para fins de performance
	Vector2 v0,v1,v2;
	Vector2 v0_middle,v1_middle,v2_middle;

	public override void aircraftOnScene()
	{
		//calcular todo o range máximo do compass
		maxSize = Mathf.Abs(simpleCompass0.anchoredPosition.x) + Mathf.Abs(simpleCompass2.anchoredPosition.x);

		// Example: outer marks at -200 and 200 give a span of 400 and a step of 200. The marks sit
		// at -200, 0 and 200, and the middle marks at -100, 100 and 300.
		step = maxSize / 2; //valor de step a ser utilizado daqui pra frente

		texts0 = simpleCompass0.GetComponentInChildren<UIBitmapFont>();
		texts1 = simpleCompass1.GetComponentInChildren<UIBitmapFont>();
		texts2 = simpleCompass2.GetComponentInChildren<UIBitmapFont>();

		//iniciar as posicoes dos 3 elementos na tela
		v0 = new Vector2(-step, simpleCompass0.anchoredPosition.y);
		v1 = new Vector2((-step + (1 * step)), simpleCompass1.anchoredPosition.y);
		v2 = new Vector2((-step + (2 * step)), simpleCompass2.anchoredPosition.y);

		v0_middle = new Vector2((-step) + step / 2, simpleCompass0.anchoredPosition.y);
		v1_middle = new Vector2((-step + (1 * step)) + step / 2, simpleCompass1.anchoredPosition.y);
		v2_middle = new Vector2((-step + (2 * step)) + step / 2, simpleCompass2.anchoredPosition.y);

		simpleCompass0.anchoredPosition = v0;
		simpleCompass1.anchoredPosition = v1;
		simpleCompass2.anchoredPosition = v2;

		simpleCompass0_middle.anchoredPosition = v0_middle;
		simpleCompass1_middle.anchoredPosition = v1_middle;
		simpleCompass2_middle.anchoredPosition = v2_middle;

		imagensRects = new Image[6];
		rectsRects = new RectTransform[6];
		imagensRects[0] = simpleCompass0.GetComponent<Image>();
		imagensRects[1] = simpleCompass1.GetComponent<Image>();
		imagensRects[2] = simpleCompass2.GetComponent<Image>();

		imagensRects[3] = simpleCompass0_middle.GetComponent<Image>();
		imagensRects[4] = simpleCompass1_middle.GetComponent<Image>();
		imagensRects[5] = simpleCompass2_middle.GetComponent<Image>();

		for(int i = 0; i < rectsRects.Length; i++)
		{
			rectsRects [i] = imagensRects [i].GetComponent<RectTransform> ();
		}

		canExecute = true;
		InvokeRepeating("changeText", 0.2f, 0.2f);
	}

	void Update()
	{
		if (!canExecute)
			return;

		//calcular os percentuais de cada grupo de texto
		float angle = TGAircraftFacade.aircraftTransform.eulerAngles.y;
		a0 = (angle - 10) / 10;
		a1 = angle / 10;
		a2 = (angle + 10) / 10;
		// Example: at heading 37, a0 = 2.7 truncates to 2 and a1 = 3.7, so perc = 0.7. The marks
		// shift by 0.7 step, putting mark 3 at -0.7 step so that the centre reads 37.
		float perc = (a1 - (int)(a0)) - 1;
		// The cast truncates toward zero, so below 10° perc comes out negative. At heading 5, -0.5
		// becomes 0.5. A perc of exactly 0 becomes a full step.
		perc = perc <= 0 ? 1 + perc : perc;

		float deslocx = step * perc;

		v0.x = -step - deslocx;
		v1.x = (-step + (1 * step)) - deslocx;
		v2.x = (-step + (2 * step)) - deslocx;

		simpleCompass0.anchoredPosition = v0;
		simpleCompass1.anchoredPosition = v1;
		simpleCompass2.anchoredPosition = v2;

		v0_middle.x = v0.x + step / 2;
		v1_middle.x = v1.x + step / 2;
		v2_middle.x = v2.x + step / 2;

		simpleCompass0_middle.anchoredPosition = v0_middle;
		simpleCompass1_middle.anchoredPosition = v1_middle;
		simpleCompass2_middle.anchoredPosition = v2_middle;

		for (int i = 0; i < imagensRects.Length; i++) 
		{
			// Marks and middle marks are visible only within ±step of the centre.
			imagensRects [i].enabled = rectsRects [i].anchoredPosition.x < -step || rectsRects [i].anchoredPosition.x > step ? false : true;
		}
	}

	void changeText()
	{
		// Reads a0..a2 from the last Update, so labels can lag by up to 0.2 s.
		int a0_ = (int)a0;
		int a1_ = (int)a1;
		int a2_ = (int) a2;

		// Near north, the labels wrap. At heading 5, marks 0 and 1 show 35 and 36 and mark 2 shows
		// 1.
		bool mask = a0 <= 0 && a1 <= 1;
		a0_ = mask ? 35 : a0_;
		a1_ = mask ? (a1_ <= 1 ? 36 : a1_) : a1_;

		// Only a mark that has slid left of -step has its text blanked.
		texts0.text = simpleCompass0.anchoredPosition.x < -step ? string.Empty : string.Empty + a0_;
		texts1.text = simpleCompass1.anchoredPosition.x < -step ? string.Empty : string.Empty + a1_;
		texts2.text = simpleCompass2.anchoredPosition.x < -step ? string.Empty : string.Empty + a2_;
	}
}
