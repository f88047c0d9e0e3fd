/*
 * Animates a UI image as a looping pulse. After an optional delay it grows and spins each frame.
 * Once its scale passes two thirds of MinMax.y it fades, then resets to full alpha and MinMax.x
 * scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ParticleEffectToUI : MonoBehaviour {
	public float ScaleMult = 1.0f;
	public float RotMult = 1.0f;
	public Vector2 MinMax  = Vector2.zero;
	
	private float rot;
	private float scale = 0.5f;
	private bool DoColor;
	private Image img;
	private float alpha;
	public float alphaMult = 1.0f;
	public float startDelay;
	private bool Go;

	void Start () {
		img = GetComponent<Image>();
		rot = transform.localEulerAngles.z;
		if (startDelay == 0)
			Go = true;
		else
			StartCoroutine (Delay ());
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds (startDelay);
		Go = true;

	}

	void Update () {
		if(Go)
		{
			scale += Time.deltaTime*ScaleMult;

			if(scale > MinMax.y/1.5f)
			{
				DoColor = true;
			}

			if(DoColor)
			{
				alpha -= Time.deltaTime*alphaMult;
				// Alpha starts at 0, so the first fade cycle resets at once to alpha 1 and
				// MinMax.x.
				if(alpha < 0.15f)
				{
					alpha = 1;
					scale = MinMax.x;
					DoColor = false;
				}
				img.color = new Color(1,1,1,alpha);
			}

			transform.localScale = new Vector3(scale,scale,scale);

			rot += Time.deltaTime*RotMult;
			transform.localEulerAngles = new Vector3(0f,0f,rot);
		}
	}
}
