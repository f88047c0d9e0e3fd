/*
 * Builds a ring of cloud objects over the world from a saved weather setting and keeps it in step
 * with the sky's weather manager. Once the aircraft is in the scene, it polls every 0.1 s for the
 * sky component, then for the game manager. Only then does it set the weather, create one camera
 * effect shared by every cloud and spawn the clouds under the world transform. On every tenth
 * frame, Update enforces storm rain and rebuilds all clouds when the cloud type differs from the
 * one last built.
 */
using System;
using System.Collections;
using UnityEngine;

public class TGCloudSystem : TGAircraftDependency {

	public GameObject prefabEffectOnCamera;
	private TOD_Sky sky;
	private TGEffectCloudOnCamera effectOnCamera;
	private int ctd;
	private TGGameCamera gameCamera;
	private Vector3 desloc;
	public GameObject[] prefCloud;
	private TOD_WeatherManager weatherManager;
	private TOD_WeatherManager.CloudType cloudState;
	private ArrayList lstClouds;
	private float cloudScale = 5000;
	private Transform terrainTransform;

	public override void aircraftOnScene () {
		InvokeRepeating ("findSkyDome", 0.1f, 0.1f);
	}

	void findSkyDome() {
		sky = GameObject.FindObjectOfType<TOD_Sky> ();
		if (sky != null) {
			CancelInvoke ("findSkyDome");
			InvokeRepeating ("findGameManager", 0.1f, 0.1f);
		}
	}

	void findGameManager () {
		TGGameManager manager = GameObject.FindObjectOfType<TGGameManager> ();
		if (manager != null) {
			CancelInvoke ("findGameManager");
			terrainTransform = manager.worldTransform;
			startSky ();
		}
	}

	private void startSky() {
		weatherManager = sky.GetComponent<TOD_WeatherManager> ();
		// A missing key reads as 0, which gives no clouds; values outside 0..3 leave the manager's
		// cloud type as it was.
		int weather = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "WEATHER");
		weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
		switch (weather) {
		case 0:
			weatherManager.Clouds = TOD_WeatherManager.CloudType.None;
			break;
		case 1:
			weatherManager.Clouds = TOD_WeatherManager.CloudType.Few;
			break;
		case 2:
			weatherManager.Clouds = TOD_WeatherManager.CloudType.Scattered;
			break;
		case 3:
			weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
			weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
			break;
		}

		lstClouds = new ArrayList ();
		gameCamera = GameObject.FindObjectOfType<TGGameCamera> ();
		GameObject effectOnCameraObject = GameObject.Instantiate (prefabEffectOnCamera);
		// The parent is looked up by child name under the game camera; the effect is then placed 5
		// units along that parent's local forward axis.
		effectOnCameraObject.transform.parent = gameCamera.transform.Find("Main Camera (3)");
		effectOnCameraObject.transform.localPosition = new Vector3 (0,0,5);
		effectOnCameraObject.transform.localRotation = Quaternion.identity;
		effectOnCamera = effectOnCameraObject.GetComponent<TGEffectCloudOnCamera>();
		effectOnCameraObject.SetActive (false);
		updateClouds ();
	}

	private void updateClouds () {
		float clouds = 0;
		float distance = 0;
		// Records the type being built so Update can tell when the weather manager has moved to a
		// different type.
		cloudState = weatherManager.Clouds;
		switch (weatherManager.Clouds) {
		case TOD_WeatherManager.CloudType.None:
			clouds = 0;
			distance = 0;
			cloudScale = 5000;
			break;
		case TOD_WeatherManager.CloudType.Few:
			clouds = 5;
			distance = 200;
			cloudScale = 5000;
			break;
		case TOD_WeatherManager.CloudType.Broken:
		case TOD_WeatherManager.CloudType.Scattered:
			clouds = 10;
			distance = 150;
			cloudScale = 10000;
			break;
		case TOD_WeatherManager.CloudType.Overcast:
			clouds = 10;
			distance = 200;
			cloudScale = 20000;
			break;
		}
		Vector3 adjust = Vector3.zero;
		Vector3 rotAdjust = Vector3.zero;
		adjust.y = 1000;
		// Angle step between clouds: Few gives 360 / 5 = 72 degrees; None divides by 1 instead of
		// 0 and then spawns nothing.
		float next = 360 / (clouds == 0 ? 1 : clouds);
		if (lstClouds != null && lstClouds.Count > 0) {
			for (int i = 0; i < lstClouds.Count; i++) {
				GameObject cloud = (GameObject)lstClouds [i];
				Destroy (cloud);
			}
		}
		// Every previously spawned cloud has been destroyed above, so the list starts empty before
		// this build.
		lstClouds.Clear();
		lstClouds = new ArrayList ();
		for (int i = 0; i < clouds; i++) {
			GameObject cloud = GameObject.Instantiate (prefCloud [UnityEngine.Random.Range (0, prefCloud.Length)], Vector3.zero, Quaternion.identity);
			rotAdjust.y += next;
			// Each cloud sits 6 units higher than the last, starting at y = 1006, so clouds at
			// overlapping spots do not share a height.
			adjust.y += 6;
			cloud.transform.position = adjust;
			cloud.transform.Rotate (rotAdjust);
			// The integer Random.Range gives 0..99, so with Few (distance 200) a cloud lands
			// between 200 and 20000 units out along its yawed heading.
			cloud.transform.Translate (Vector3.forward * (distance + distance * UnityEngine.Random.Range (0, 100)));
			cloud.transform.localScale = new Vector3 (cloudScale, cloudScale, cloudScale);
			// Parenting through the transform.parent property keeps the world position just
			// computed.
			cloud.transform.parent = terrainTransform;
			// This overwrites the yaw used for placement: each cloud is laid flat and given a
			// random spin of 0..359 degrees.
			cloud.transform.localEulerAngles = new Vector3 (90, 0, UnityEngine.Random.Range (0, 360));

			TGCloud tgCloud = cloud.GetComponent<TGCloud> ();
			tgCloud.effectOnCamera = this.effectOnCamera;
			
			lstClouds.Add (cloud);
			// All clouds share one effect object, so it is switched off once per spawned cloud.
			tgCloud.effectOnCamera.gameObject.SetActive (false);
		}
	}

	void Update () {
		if (weatherManager == null) {
			return;
		}
		// The weather is only checked on every tenth frame.
		ctd++;
		if (ctd % 10 == 0) {
			if (weatherManager.Atmosphere == TOD_WeatherManager.AtmosphereType.Storm) {
				weatherManager.Rain = TOD_WeatherManager.RainType.Heavy;
				// Forcing Overcast during a storm makes the type differ from cloudState if
				// something else was built, which triggers the rebuild below.
				weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
			} else {
				weatherManager.Rain = TOD_WeatherManager.RainType.None;
			}
			if (cloudState != weatherManager.Clouds) {
				updateClouds ();
			}
		}
	}
}
