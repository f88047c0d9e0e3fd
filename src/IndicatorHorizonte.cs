using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each frame, shows each guide image only while its y position divided by the screen height lies
/// between 0.2 and 0.82.
/// </summary>
public class IndicatorHorizonte : MonoBehaviour 
{
	public Image[] imgs;
	RectTransform[] rects;
	float screenHeight;

	// Use this for initialization
	void Start () 
	{
		// Read once, so a later change in screen height is not picked up.
		screenHeight = Screen.height;

		rects = new RectTransform[imgs.Length];
		for(int i = 0; i < rects.Length; i++)
		{
			rects [i] = imgs [i].GetComponent<RectTransform> ();
		}
	}

	//Update the guides
	void Update()
	{
		for(int i = 0; i < rects.Length; i++)
		{
			var posYy = (rects [i].position.y / (screenHeight));
			imgs [i].enabled = posYy < 0.82f && posYy > 0.2f;
		}
	}
}
