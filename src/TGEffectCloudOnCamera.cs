/*
 * Flickers the effect material's opacity. Every 0.2 s it picks a random target alpha from 127/255
 * to 254/255, and each frame it steps the alpha 0.05 toward that target. A colour set through
 * setEffectColor before the first frame is replaced by the material's own colour.
 */
using System;
using UnityEngine;

public class TGEffectCloudOnCamera : MonoBehaviour {

	Material mat;
	Color matColor;
	int ctd;
	float hasToBe = 0;
	float time = 0;
	public void setEffectColor(float r, float g, float b) {
		matColor.r = r;
		matColor.g = g;
		matColor.b = b;
	}

	void LateUpdate () {
		time += Time.deltaTime;
		if (mat == null) {
			mat = GetComponent<MeshRenderer> ().material;
			matColor = mat.color;
		}
		if (time > 0.2f) {
			time = 0;
			hasToBe = UnityEngine.Random.Range(127, 255) / 255.0f;
		}
		float alpha = mat.color.a;
		alpha = (alpha < hasToBe) ? alpha + 0.05f : alpha - 0.05f;
		matColor.a = alpha;
		mat.color = matColor;
		ctd++;
	}
}
