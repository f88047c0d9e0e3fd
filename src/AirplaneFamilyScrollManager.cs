/*
 * Scrolls a family list so that the RectTransform whose name equals the selected menu bundle comes
 * into view. The handler unsubscribes on its first call, so only one selection snaps.
 */
using UnityEngine;
using UnityEngine.UI;

public class AirplaneFamilyScrollManager : MonoBehaviour {

	public RectTransform [] familys;

	// Use this for initialization
	void Start () {
		TGMenuItemButton.onMenuItemSelected += OnMenuItemSelected;
	}

	void OnDestroy () {
		TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;
	}

	void OnMenuItemSelected(string bundle)
	{
		TGMenuItemButton.onMenuItemSelected -= OnMenuItemSelected;

		foreach(RectTransform rt in familys)
		{
			if(rt.name == bundle)
			{
				SnapTo(rt);
			}
		}


	}

	public void SnapTo(RectTransform target) {
		Canvas.ForceUpdateCanvases();

		// Expects the target inside content, inside viewport, inside the ScrollRect, three parents
		// up. With result.x -500 and a sizeDelta magnitude of 3000, x becomes -500 + 1500 - 1920 =
		// -920.
		ScrollRect _scroll_rect= target.parent.parent.parent.GetComponent<ScrollRect>();
		RectTransform _content= target.parent.GetComponent<RectTransform>();
		Vector2 result = (Vector2)_scroll_rect.transform.InverseTransformPoint(_content.position)
			- (Vector2)_scroll_rect.transform.InverseTransformPoint(target.position);
		_content.anchoredPosition = new Vector2(result.x + _content.sizeDelta.magnitude / 2 - 1920,
			_content.anchoredPosition.y
		);
	}
}
