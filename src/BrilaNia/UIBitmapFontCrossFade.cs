/*
 * Animates a CanvasGroup's alpha from its current value to a target over a duration using one
 * coroutine; CrossFadeAlpha stores the parameters and restarts it, so a new fade cancels any fade
 * still running.
 */
using UnityEngine;
using System.Collections;

public class UIBitmapFontCrossFade : MonoBehaviour
{

	private CanvasGroup canvasGroup;
	private float endAlpha;
	private bool ignoreTimeScale;
	private float startAlpha;
	private float duration;

	void Start ()
	{
		

	}

	public void CrossFadeAlpha (CanvasGroup _canvasGroup, float _alpha, float _duration, bool _ignoreTimeScale)
	{
		canvasGroup = _canvasGroup;
		duration = _duration;
		ignoreTimeScale = _ignoreTimeScale;
		endAlpha = _alpha;
		startAlpha = _canvasGroup.alpha;
		StopAllCoroutines ();
		StartCoroutine (ProcessFade ());

	}

	public IEnumerator ProcessFade ()
	{
		float count = 0;
	
		do {
			canvasGroup.alpha = Mathf.Lerp (startAlpha, endAlpha, count / duration);
			if (ignoreTimeScale) {
				count += Time.unscaledDeltaTime;
				yield return null;
			} else {
				count += Time.deltaTime;
				yield return new WaitForEndOfFrame ();
			}
		} while (count <= duration);
		// Sets the target exactly, since the last lerp inside the loop uses a fraction that can
		// stop short of 1.
		canvasGroup.alpha = endAlpha;

		yield return null;

	}
}
