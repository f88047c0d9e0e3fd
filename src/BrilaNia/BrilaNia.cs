/*
 * Keeps one persistent BrilaNia object as the entry point to ads, billing, local notifications,
 * gameplay recording and social services, each reached through a static property backed by the
 * shared instance. Instance finds an existing object or instantiates the BrilaNia prefab from
 * Resources. Awake destroys any second copy, keeps the first across scenes, sets frame rate and
 * screen sleep, and shows banners again after each scene load except LoadingScene. Static helpers
 * route scene changes through LoadingScene, pause and mute the game, and track real frame time.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class BrilaNia : MonoBehaviour {

	public bool resetPlayerPrefsOnDebugMode;

	/// <summary>
	/// Measured from Time.realtimeSinceStartup in Update, so unlike Time.deltaTime it keeps
	/// advancing while PauseGame holds timeScale at 0.
	/// </summary>
	public static float realDeltaTime;	//Precise delta time
	static float lastFrameTime = 0f;

	public TGAds _Ads;
	public TGBilling _Billing;
	public TGLocalNotification _LocalNotification;
	public TGRecGamePlay _RecordGameplay;
	public TGSocial _Social;


	private static BrilaNia _Instance;
	public static TGAds Ads {
		get {
			return Instance._Ads;
		}
	}

	public static TGBilling Billing {
		get {
			return Instance._Billing;
		}
	}

	public static TGLocalNotification LocalNotification {
		get {
			return Instance._LocalNotification;
		}
	}

	public static TGRecGamePlay RecordGameplay {
		get {
			return Instance._RecordGameplay;
		}	
	}

	public static TGSocial Social {
		get {
			return Instance._Social;
		}
	}

	//Returns the current implementation instance.
	public static BrilaNia Instance 
	{
		get {
			if (_Instance == null) 
			{
				//Try to locate the instance
				BrilaNia obj = FindObjectOfType<BrilaNia> ();
				if (obj == null) 
				{
					// With no BrilaNia in the scene, a prefab named BrilaNia must exist in a
					// Resources folder, or Resources.Load returns null and Instantiate fails.
					GameObject container = Instantiate(Resources.Load<GameObject>("BrilaNia"));
					_Instance = container.GetComponent<BrilaNia>();
				}
				else 
				{
					_Instance = obj;	
				}
				_Instance.name = "BrilaNia";
			}			
			return _Instance;
		}
	}

	void OnNewSceneLoaded(Scene sceneLoaded, LoadSceneMode sceneLoadedMode) 
	{
		GC.Collect();  //Clear unused Memory

		if(sceneLoaded.name == "LoadingScene")	//do not show localTGBanners in loading screen!
			return;

		//new scene loaded. Reconfigura os banners, etc...
		Ads.ShowBanner();
	}


	public static void LoadScene(string newScene)
	{
		TGLoadingScene.nextSceneName = newScene;
		TGLoadingScene.showFeaturedGame = true;
		SceneManager.LoadScene("LoadingScene");
	}

	public static bool isMobilePlatform()
	{

		if( (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Android_Amazon) ||
		    (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Android_BlackBerry) ||	
		    (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Android_GooglePlay) ||
		    (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Apple_iOS) ||
		    (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.Windows_Store))
			return true;
		
		return false;
	}

	/// <summary>
	/// Time scale to restore on unpause. For example, with timeScale 0.5, PauseGame(true) stores
	/// 0.5 and sets 0; a second PauseGame(true) sees 0 and keeps 0.5; PauseGame(false) then
	/// restores 0.5.
	/// </summary>
	static float oldTimeScale = 1.0f;

	public static void PauseGame(bool pause)
	{
		MuteAudio(pause);

		if(pause)
		{
			if( ! Mathf.Approximately(Time.timeScale, 0.0f) )	//Set oldTimeScale only optimized when Time.TimeScale not zero.
				oldTimeScale = Time.timeScale;

			Time.timeScale = 0.0f;	// Freeze simulation.
		}
		else
		{
			if(Mathf.Approximately(oldTimeScale, 0.0f))	// if for some reason the game is frozen and the game was not playing audios, reset timeScale to 1.
				oldTimeScale = 1.0f;

			Time.timeScale = oldTimeScale;
		}
	}

	public static void MuteAudio(bool mute)
	{
		AudioListener.pause = mute;
	}


	#region Unity Callbacks
	void Awake () 
	{
		if (_Instance != null && _Instance != this) {
			Destroy (this.gameObject);
			return;
		} 

		_Instance = this;

		if(Debug.isDebugBuild && resetPlayerPrefsOnDebugMode)
		{
			PlayerPrefs.Save();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();

			Caching.CleanCache();		//clear the cache of downloaded game featured icons
		}

		DontDestroyOnLoad (gameObject);

		Application.targetFrameRate = (isMobilePlatform()) ? 30 : 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		SceneManager.sceneLoaded += OnNewSceneLoaded;

		lastFrameTime = Time.realtimeSinceStartup;
	}

	void Update () {

		//get real delta
		realDeltaTime = Time.realtimeSinceStartup 		- lastFrameTime;
		lastFrameTime = Time.realtimeSinceStartup;

	}
	#endregion

}
