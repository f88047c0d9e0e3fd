using UnityEngine;
using UnityEngine.UI;

public class AnimateOffset : MonoBehaviour {

	public RawImage image;
	public float scrollSpeed = 0.5f;
	float offset = 0;
	Rect uv;

	// Use this for initialization
	void Start () {
		if(image == null)
			enabled = false;
	}

	// Update is called once per frame
	void Update () {
		offset += Time.deltaTime * scrollSpeed;
		offset = offset > 1 ? offset - 2 : (offset < -1 ? offset + 2 :offset);

		uv = image.uvRect;
		uv.x = offset;
		image.uvRect = uv;
	}
}
