/*
 * Labels an airport on the HUD and periodically rewrites the label with the distance from the
 * aircraft in whole kilometres. setIsDestination replaces the plain label with a mission marker
 * loaded from resources, and the marker then receives the same text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDAirport : MonoBehaviour 
{
	public string _name;
	Transform _airport;
	public UIBitmapFont bitmapFont;
	public Image imagem;
	public bool isDestination;
	HUDMissionMarker missionMarker;
	int ctdUpdateDistance;
	string airportNameOnHud;
	int ctdRest = 1;

	void Start()
	{
		imagem.color = Color.green;
		// Each marker refreshes every 100–299 frames, which spreads refreshes across frames.
		// Starting 3 below the period makes the first refresh happen on the third Update.
		ctdRest = Random.Range (100, 300);
		ctdUpdateDistance = ctdRest - 3;
	}

	public void setName(string newName, Transform airport)
	{
		_name = newName;
		_airport = airport;
		bitmapFont.text = _name;
		// The object name keeps at most the first 10 characters of the airport name.
		gameObject.name = "Airport Marker " + _name.Substring(0, Mathf.Min(10, _name.Length));
	}

	public void Update()
	{
		if (_airport == null)
			return;

		ctdUpdateDistance++;
		
		if(ctdUpdateDistance % ctdRest == 0)
		{
			// The cast truncates the distance before the integer division. For example, 12 345.6
			// becomes 12.
			var dist = (int)Vector3.Distance (TGAircraft.aircraftTransform.position, _airport.position) / 1000;

			var hudName = _name + System.Environment.NewLine + "["+dist+" km]";
			bitmapFont.text = hudName;

			if(isDestination)
			{
				if (missionMarker == null)
					return;

				missionMarker.bitmapFont.text = "- Mission Objective -" + System.Environment.NewLine + hudName;
			}
		}
	}

	/// <summary>
	/// This must run before setPointerArrow, because it creates the missionMarker used there.
	/// </summary>
	public void setIsDestination()
	{
		isDestination = true;
		GameObject markerObject = (GameObject)Instantiate (Resources.Load ("Hud/MissionMarker"));
		markerObject.transform.SetParent (transform, false);
		RectTransform rt = markerObject.GetComponent<RectTransform> ();
		rt.anchoredPosition = Vector2.zero;
		rt.localScale = new Vector3 (1, 1, 1);
		missionMarker = markerObject.GetComponent<HUDMissionMarker> ();
		missionMarker.bitmapFont.text = "- Mission Objective -" + System.Environment.NewLine + bitmapFont.text;
		bitmapFont.gameObject.SetActive (false);
		imagem.enabled = false;
	} 

	public void setPointerArrow(bool isBehindAirplane, bool left)
	{
		missionMarker.setArrowMarker (isBehindAirplane, left);
	}
}
