// The scenes and prefabs the scripts load, as the editor would have held them: each builder makes only the
// objects, components, names and inspector references the scripts look up, with blank art.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static class Scenes
	{
		public const string Boot = "Boot", Loading = "LoadingScene", Menu = "MenuScene", Tutorial = "TutorialScene", Game = "GameScene";

		public static void Register()
		{
			EngineHost.RegisterScene(Boot, 0, BuildBoot);
			EngineHost.RegisterScene(Loading, 1, BuildLoading);
			EngineHost.RegisterScene(Menu, 2, BuildMenu);
			EngineHost.RegisterScene(Tutorial, 3, BuildTutorial);
			EngineHost.RegisterScene(Game, 4, BuildGame);
			EngineHost.RegisterPrefab("BrilaNia", BuildBrilaNia);
			RegisterFlightPrefabs();
		}

		static void RegisterFlightPrefabs()
		{
			foreach (City city in Cities)
			{
				City c = city;
				EngineHost.RegisterPrefab("Terrain/World/" + c.key + "/" + c.key, () => BuildCity(c));
				EngineHost.RegisterPrefab("Terrain/World/" + c.key + "/QuadMinimapReference", () => BuildMinimapQuad(c));
			}
			foreach (string monument in new[] { "Carrier", "Tanks" })
			{
				string name = monument;
				EngineHost.RegisterPrefab(name, () => Obj(name));
			}
			EngineHost.RegisterPrefabPrefix("Aircraft/", BuildAircraft);
			EngineHost.RegisterPrefabPrefix("Hud/", BuildHud);
			EngineHost.RegisterPrefab("AirplaneSpawners", () => Obj("AirplaneSpawners"));
			EngineHost.RegisterPrefab("CanvasGPS", BuildCanvasGps);
		}

		// ---- helpers ----

		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static GameObject UI(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<RectTransform>();
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static T UI<T>(string name, Transform parent) where T : Component
		{
			return UI(name, parent).AddComponent<T>();
		}

		public static GameObject Canvas(string name)
		{
			GameObject go = UI(name, null);
			go.AddComponent<Canvas>();
			go.AddComponent<CanvasScaler>();
			return go;
		}

		public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
		{
			TextMeshProUGUI t = UI<TextMeshProUGUI>(name, parent);
			t.text = text;
			return t;
		}

		public static Button Button(string name, Transform parent, Action onClick)
		{
			Button b = UI<Button>(name, parent);
			b.targetGraphic = b.gameObject.AddComponent<Image>();
			if (onClick != null) b.onClick.AddListener(() => onClick());
			return b;
		}

		public static Sprite BlankSprite(string name)
		{
			Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}

		// ---- boot and loading ----

		static void BuildBoot()
		{
			Obj("TutorialLoader").AddComponent<TutorialLoader>();
		}

		static void BuildLoading()
		{
			GameObject canvas = Canvas("Canvas");
			TGLoadingScene loading = canvas.AddComponent<TGLoadingScene>();
			loading.percentage = UI<UIBitmapFont>("Percentage", canvas.transform);
			loading.imageBar = UI<Image>("LoadingBar", canvas.transform);
			loading.imageBar.type = Image.Type.Filled;
			loading.featuredGame = UI<Image>("FeaturedGame", canvas.transform);
			loading.featuredGame.sprite = BlankSprite("FeaturedGame");
			loading.featuredGame.gameObject.AddComponent<Button>().onClick.AddListener(loading.OpenFeatured);
			loading.versionText = UI<UIBitmapFont>("Version", canvas.transform);
		}

		// ---- menu ----

		static void BuildMenu()
		{
			GameObject canvas = Canvas("Canvas");
			Transform c = canvas.transform;
			UI("EventSystem", null).AddComponent<EventSystem>();
			Obj("MenuMusic").AddComponent<TGMenuBackgroundMusic>().gameObject.AddComponent<AudioSource>();

			TGMenuBuyButton buyButton = UI<TGMenuBuyButton>("FlyNow", c);
			buyButton.gameObject.AddComponent<Button>().onClick.AddListener(buyButton.OnButtonPressed);
			FlyNowPressed flyNow = buyButton.gameObject.AddComponent<FlyNowPressed>();
			flyNow.InAppPrice = Tmp("Price", buyButton.transform);
			flyNow.inAppPriceHeader = Tmp("PriceHeader", buyButton.transform);
			flyNow.Glow = UI<RawImage>("Glow", buyButton.transform);

			Transform families = UI("Families", c).transform;
			Transform store = UI("Store", c).transform;
			foreach (TGInAppPurchase inapp in TGInApps.INAPPS)
			{
				bool family = inapp.customData != null && inapp.customData.airplane;
				StoreItem(inapp.bundle, family ? families : store, family ? buyButton : null);
			}

			FlightMissionManager missions = Obj("MissionManager").AddComponent<FlightMissionManager>();
			missions.missionTxtFile = Resources.Load<TextAsset>("Missions");
			FlightMissionScrollManager list = UI<FlightMissionScrollManager>("Missions", c);
			list.myRectTransform = list.GetComponent<RectTransform>();
			list.content = UI("Content", list.transform).transform;
			list.tgroup = list.content.gameObject.AddComponent<ToggleGroup>();
			list.missionManager = missions;
			list.missionButtonPrefab = EngineHost.Prefab(BuildMissionButton);
			list.unlockMisionsButton = UI("UnlockMissions", c);
			list.buyButton = buyButton;
			list.imageHoursToUnlock = UI("IMAGE_HOURS_TO_UNLOCK", c);
			Tmp("Text", list.imageHoursToUnlock.transform);
			list.flyNowButton = flyNow;

			ButtonBackScript back = UI<ButtonBackScript>("Back", c);
			back.gameObject.AddComponent<Button>().onClick.AddListener(back.BackClick);
			back.buttonText = Tmp("Text", back.transform);
			back.ArrowImage = UI("Arrow", back.transform);
			back.standardMissionsScroll = list.gameObject;
			back.scrollAirplanesFamilies = families.gameObject;
			back.scrollAirplanesTypes = UI("AirplanesTypes", c);
			back.buttonBuy = buyButton.gameObject;
			back.buttonOffers = UI("Offers", c);
			back.buttonMissions = UI("MissionsButton", c);
			back.clearTouches = UI("ClearTouches", c);
			back.UnlockAllMissionsButton = list.unlockMisionsButton;
			back.unlockAirplaneWithHoursButton = UI("UnlockWithHours", c);

			PilotMessageBox pilotMessage = UI<PilotMessageBox>("PilotMessage", c);
			pilotMessage.textmesh = Tmp("Text", pilotMessage.transform);
			pilotMessage.gameObject.SetActive(false);

			FlightMissionNewRoute newRoute = UI<FlightMissionNewRoute>("NewRoute", c);
			newRoute.gameObject.AddComponent<Button>().onClick.AddListener(newRoute.SwitchToNewRoute);
			newRoute.parent = canvas.GetComponent<RectTransform>();
			newRoute.backButton = back;
			newRoute.message = pilotMessage;
			newRoute.loadingMessage = UI("Loading", c);
			newRoute.loadingMessage.SetActive(false);
			back.flightMissionNewRouteButton = newRoute.gameObject;
		}

		/// <summary>A row of the missions list: flight, route, rewards, lock state, and its toggle.</summary>
		static GameObject BuildMissionButton()
		{
			GameObject root = UI("MissionButton", null);
			Transform t = root.transform;
			FlightMissionButton button = root.AddComponent<FlightMissionButton>();
			Toggle toggle = root.AddComponent<Toggle>();
			toggle.onValueChanged.AddListener(button.Toggled);
			button.toggleButton = toggle;
			button.backgroundImage = root.AddComponent<Image>();
			toggle.targetGraphic = button.backgroundImage;
			button.myCanvasGroup = root.AddComponent<CanvasGroup>();
			button.layoutElement = root.AddComponent<LayoutElement>();
			button.layoutElement.preferredHeight = 201f;
			button.FLIGHT_NUMBER = Tmp("FlightNumber", t);
			button.FROM_NAME = Tmp("From", t);
			button.TO_NAME = Tmp("To", t);
			button.CITY_NAME = Tmp("City", t);
			button.CASH_REWARD = Tmp("CashReward", t);
			button.TIME_REWARD = Tmp("TimeReward", t);
			button.expandedInfoObject = UI("Expanded", t);
			button.selected = UI("Selected", t);
			button.lockedImage = UI("Locked", t);
			button.playImage = UI("Play", t);
			button.cityImage = UI<Image>("CityImage", t);
			button.playerAvatar = UI<RawImage>("PlayerAvatar", t);
			return root;
		}

		/// <summary>A store item button named after its bundle, with its title, description, price and owned texts.</summary>
		static TGMenuItemButton StoreItem(string bundle, Transform parent, TGMenuBuyButton buyButton)
		{
			TGMenuItemButton item = UI<TGMenuItemButton>(bundle, parent);
			item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnButtonPressed);
			item.menuBuyButton = buyButton;
			item.InAppTitle = Tmp("Title", item.transform).gameObject;
			item.InAppDescription = Tmp("Description", item.transform).gameObject;
			item.InAppPrice = Tmp("Price", item.transform).gameObject;
			item.InAppOwnedText = Tmp("Owned", item.transform).gameObject;
			item.InAppNotOwnedText = Tmp("BuyNow", item.transform).gameObject;
			item.InAppSelectedImage = UI<Image>("Selected", item.transform).gameObject;
			return item;
		}

		// ---- the persistent BrilaNia object ----

		static GameObject BuildBrilaNia()
		{
			GameObject go = Obj("BrilaNia");
			BrilaNia brilaNia = go.AddComponent<BrilaNia>();
			brilaNia._Ads = go.AddComponent<TGAds>();
			brilaNia._Billing = go.AddComponent<TGBilling>();
			brilaNia._Social = go.AddComponent<TGSocial>();
			brilaNia._LocalNotification = go.AddComponent<TGLocalNotification>();
			go.AddComponent<TGUnibill>();
			TGRecGamePlay rec = go.AddComponent<TGRecGamePlay>();
			brilaNia._RecordGameplay = rec;
			rec.recGamePlayCanvas = Canvas("RecGamePlayCanvas");
			rec.recGamePlayCanvas.transform.SetParent(go.transform, false);
			rec.imageBlinkFaceCam = UI("ImageBlinkFaceCam", rec.recGamePlayCanvas.transform);
			rec.imageBlinkScreenOnly = UI("ImageBlinkScreenOnly", rec.recGamePlayCanvas.transform);
			rec.stopButtonFaceCam = Button("StopFaceCam", rec.recGamePlayCanvas.transform, rec.StopRecording).gameObject;
			rec.stopButtonScreenOnly = Button("StopScreenOnly", rec.recGamePlayCanvas.transform, rec.StopRecording).gameObject;
			return go;
		}

		// ---- the flight: tutorial and game scenes ----

		static void BuildTutorial()
		{
			BuildFlightScene();
			GameObject canvas = Canvas("TutorialCanvas");
			canvas.SetActive(false);
			TutorialConfigSet tutorial = Obj("TutorialConfig").AddComponent<TutorialConfigSet>();
			tutorial.FirstPosObj = Obj("FirstPos").transform;
			tutorial.TutorialCanvas = canvas;
			tutorial.TutorialObjs = new GameObject[7];
			for (int i = 0; i < tutorial.TutorialObjs.Length; i++)
			{
				tutorial.TutorialObjs[i] = UI("Step" + i, canvas.transform);
				tutorial.TutorialObjs[i].SetActive(i == 0);
			}
		}

		static void BuildGame()
		{
			BuildFlightScene();
		}

		/// <summary>The scene roots of a flight: the game manager, input, the sky and its weather.</summary>
		static void BuildFlightScene()
		{
			Obj("GameManager").AddComponent<TGGameManager>();
			Obj("InputsManager").AddComponent<TGInputsManager>();
			UI("EventSystem", null).AddComponent<EventSystem>();

			GameObject skyDome = Obj("SkyDome");
			skyDome.AddComponent<TOD_Sky>();
			TOD_WeatherManager weather = skyDome.AddComponent<TOD_WeatherManager>();
			skyDome.AddComponent<TOD_Time>();
			TOD_ReflectionProbe probe = Obj("SkyDome-ReflectionProbe", skyDome.transform).AddComponent<TOD_ReflectionProbe>();
			probe.probe = probe.GetComponent<ReflectionProbe>();

			GameObject skyCamera = Obj("SkyCamera");
			skyCamera.AddComponent<Camera>();
			weather.tod_Camera = skyCamera.AddComponent<TOD_Camera>();

			TOD_RainManager rain = Obj("RainManager").AddComponent<TOD_RainManager>();
			rain.RainEnabled = false;
			rain.weatherManager = weather;
			rain.ThunderWhiteOBJ = Obj("ThunderWhite", rain.transform);
			rain.ThunderWhiteOBJ.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			rain.tod_rain = Obj("Rain", rain.transform).AddComponent<TOD_Rain>();
		}

		class City
		{
			public string key, name;
			public float top, left, bottom, right, worldX, worldY;

			/// <summary>Where a latitude and longitude lie in the city's world, as TGGameManager places them.</summary>
			public Vector3 WorldPosition(float latitude, float longitude)
			{
				return new Vector3((longitude - left) / (right - left) * worldX - worldX / 2f, 0f, (latitude - bottom) / (top - bottom) * worldY - worldY / 2f);
			}
		}

		static readonly City[] Cities =
		{
			new City { key = "saintmartin", name = "SaintMartin", top = 18.300522f, left = -63.211147f, bottom = 17.868166f, right = -62.75632f, worldX = 50574.5f, worldY = 50574.375f },
			new City { key = "lasvegas", name = "LasVegas", top = 37.33238f, left = -116.4243f, bottom = 35.494255f, right = -114.14002f, worldX = 254001f, worldY = 254000.5f },
		};

		static float Num(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>A city world: its ground, and its airports (from the shipped fix and runway data) with their
		/// runway thresholds in pairs, each turned so that the aircraft, turned a further 90 degrees, faces
		/// along the runway.</summary>
		static GameObject BuildCity(City city)
		{
			GameObject root = Obj(city.key);
			BoxCollider ground = Obj("Ground", root.transform).AddComponent<BoxCollider>();
			ground.size = new Vector3(city.worldX, 10f, city.worldY);
			ground.center = new Vector3(0f, -5f, 0f);

			string[] runways = Resources.Load<TextAsset>("Runways").text.Split('\n');
			foreach (string line in Resources.Load<TextAsset>(city.name + "FinalFixInfos").text.Split('\n'))
			{
				string[] fix = line.Trim().Split('|');
				if (fix.Length < 7 || (fix[2] != "6" && fix[2] != "7")) continue;
				string icao = fix[6].Split(new[] { "<#>" }, StringSplitOptions.None)[0];
				System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<Vector3> positions = new System.Collections.Generic.List<Vector3>();
				System.Collections.Generic.List<Quaternion> rotations = new System.Collections.Generic.List<Quaternion>();
				foreach (string runway in runways)
				{
					string[] r = runway.Trim().Split('|');
					if (r.Length != 7 || r[0] != icao) continue;
					Vector3 a = city.WorldPosition(Num(r[2]), Num(r[3])), b = city.WorldPosition(Num(r[5]), Num(r[6]));
					float heading = Mathf.Atan2(b.x - a.x, b.z - a.z) * Mathf.Rad2Deg;
					names.Add("Runway_" + icao + "_" + r[1] + "_Threshold");
					positions.Add(a);
					rotations.Add(Quaternion.Euler(0f, heading - 90f, 0f));
					names.Add("Runway_" + icao + "_" + r[4] + "_Threshold");
					positions.Add(b);
					rotations.Add(Quaternion.Euler(0f, heading + 90f, 0f));
				}
				AirportData airport = Obj(icao, root.transform).AddComponent<AirportData>();
				airport.Names = names.ToArray();
				airport.Positions = positions.ToArray();
				airport.Rotations = rotations.ToArray();
				if (positions.Count > 1) airport.transform.position = (positions[0] + positions[1]) / 2f;
			}
			return root;
		}

		/// <summary>The quad that ties the city's minimap picture to the world: its scale spans the world.</summary>
		static GameObject BuildMinimapQuad(City city)
		{
			GameObject quad = Obj("QuadMinimapReference");
			quad.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(256, 256) };
			quad.transform.localScale = new Vector3(city.worldX, city.worldY, 1f);
			return quad;
		}

		static AudioSource Sound(string name, Transform parent)
		{
			return Obj(name, parent).AddComponent<AudioSource>();
		}

		/// <summary>An aircraft: body, engines, flaps, gear, wheels on ground-check triggers, cameras and
		/// sounds, with the parts TGAircraft and its dependencies look up.</summary>
		static GameObject BuildAircraft(string path)
		{
			if (path.Contains("/Materials/")) return null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			bool light = name.StartsWith("cessna");
			GameObject root = Obj(name);
			Transform t = root.transform;

			Rigidbody body = root.AddComponent<Rigidbody>();
			body.mass = light ? 1000f : 10000f;
			BoxCollider hull = root.AddComponent<BoxCollider>();
			hull.size = light ? new Vector3(2f, 1.5f, 8f) : new Vector3(5f, 4f, 40f);
			hull.center = new Vector3(0f, hull.size.y / 2f, 0f);

			TGAircraft aircraft = root.AddComponent<TGAircraft>();
			aircraft.m_MaxEnginePower = body.mass * 8f;
			aircraft.lFactor = body.mass / 250f;
			TGAircraftInfo info = root.AddComponent<TGAircraftInfo>();
			info.aircraftName = name;
			info.prefabName = name;
			info.aircraftType = light ? TGAircraftBuilder.AircraftPadrao.Cessna : TGAircraftBuilder.AircraftPadrao.Jato;
			info.aircraftSize = hull.size.z * 0.75f;
			info.aircraftSizeWings = hull.size.z * 0.75f;
			info.haveGear = true;
			info.haveSpoiler = !light;

			Transform sounds = Obj("Sounds", t).transform;
			TGAircraftCreator creator = root.AddComponent<TGAircraftCreator>();
			creator.soundStage1 = Sound("Stage1", sounds).gameObject;
			creator.soundStage2 = Sound("Stage2", sounds).gameObject;
			creator.soundWindSounds = Sound("Wind", sounds).gameObject;
			creator.soundRoll = Sound("Roll", sounds).gameObject;
			creator.soundStall = Sound("Stall", sounds).gameObject;
			creator.soundExplosion = Sound("Explosion", sounds).gameObject;
			Transform model = Obj("Model", t).transform;
			creator.model = model;
			creator.airplane = Obj("AIRPLANE", model).AddComponent<SkinnedMeshRenderer>().gameObject;
			creator.opacity = Obj("OPACITY", model).AddComponent<SkinnedMeshRenderer>().gameObject;
			creator.cabine = Obj("CABINE", model).AddComponent<MeshRenderer>().gameObject;
			creator.cabineOpacity = Obj("CABINE_OPACITY", model).AddComponent<MeshRenderer>().gameObject;
			creator.cabineLow = Obj("CABINE_LOW", model);
			creator.particleShuriken = Obj("Particles", model);
			creator.aircraftBack = Obj("Back", t).transform;
			creator.aircraftBack.localPosition = new Vector3(0f, 0f, -hull.size.z / 2f);

			TGTurbineManager engine = Obj("Engine", t).AddComponent<TGTurbineManager>();
			creator.lstTurbinesVetor = new[] { engine.gameObject };
			GameObject cameras = Obj("Cameras", t);
			TGEnginesManager engines = root.AddComponent<TGEnginesManager>();
			engines.engines = new[] { engine };
			engines.cameras = cameras;

			TGPlaneSoundControl soundControl = root.AddComponent<TGPlaneSoundControl>();
			soundControl.Roll = creator.soundRoll.GetComponent<AudioSource>();
			soundControl.Stall = creator.soundStall.GetComponent<AudioSource>();
			soundControl.Explosion = creator.soundExplosion.GetComponent<AudioSource>();
			foreach (int feet in new[] { 10, 20, 30, 40, 50, 100, 200, 300, 400, 500, 1000 })
				typeof(TGPlaneSoundControl).GetField("altitude" + feet).SetValue(soundControl, Sound("Altitude" + feet, sounds));

			FlapManager flaps = root.AddComponent<FlapManager>();
			flaps.flaps = new float[] { 1, 15, 30, 45 };
			flaps.animationName = "Flaps";
			flaps.flapSoundStart = Sound("FlapStart", sounds);
			flaps.flapSoundLoop = Sound("FlapLoop", sounds);
			flaps.flapSoundEnd = Sound("FlapEnd", sounds);
			GearManager gear = root.AddComponent<GearManager>();
			gear.animationName = "Gear";
			gear.gearSound = Sound("Gear", sounds);
			gear.gearSoundEnd = Sound("GearEnd", sounds);
			ReverseManager reverse = root.AddComponent<ReverseManager>();
			reverse.animationName = "Reverse";
			reverse.reverseSound = Sound("Reverse", sounds);
			AirplaneController controller = root.AddComponent<AirplaneController>();
			controller.animationNames = new[] { "Flaps", "Gear", "Reverse", "Wing" };
			controller.animationTimes = new float[] { 1f, 1f, 1f, 1f };
			TGWheelsManager wheels = root.AddComponent<TGWheelsManager>();
			wheels.smokeGroundPrefab = EngineHost.Prefab(() => Obj("GroundSmoke").AddComponent<ParticleSystem>().gameObject);
			root.AddComponent<TGAutoPilot>();
			root.AddComponent<TGDestroyAircraft>();
			root.AddComponent<JoystickManche>();

			Animation animation = Obj("Anim", t).AddComponent<Animation>();
			animation.AddClip(new AnimationClip { name = "Take 001", length = 10f }, "Take 001");

			TGCenterOfMass centerOfMass = Obj("CenterOfMass", t).AddComponent<TGCenterOfMass>();
			centerOfMass.centerDummie = Obj("Dummie", centerOfMass.transform).transform;

			TGMainWheels mainWheels = Obj("Wheels", t).AddComponent<TGMainWheels>();
			float half = hull.size.z / 3f;
			foreach (Vector3 at in new[] { new Vector3(0f, 0.25f, half), new Vector3(-hull.size.x / 2f, 0.25f, -half / 4f), new Vector3(hull.size.x / 2f, 0.25f, -half / 4f) })
			{
				GameObject wheel = Obj("Wheel", mainWheels.transform);
				wheel.transform.localPosition = at;
				TGGroundCheck check = wheel.AddComponent<TGGroundCheck>();
				check.wheel = wheel.AddComponent<TGNovaWheel>();
				BoxCollider trigger = wheel.AddComponent<BoxCollider>();
				trigger.isTrigger = true;
				trigger.size = new Vector3(0.5f, 1f, 0.5f);
			}

			GameObject shadowCamera = Obj("ShadowCamera", t);
			shadowCamera.AddComponent<Camera>();
			ShadowManager shadow = shadowCamera.AddComponent<ShadowManager>();
			shadow.shadowTrasform = Obj("Shadow", t).transform;
			Obj("ShadowMesh", shadow.shadowTrasform);

			CameraManager cameraManager = cameras.AddComponent<CameraManager>();
			GameObject clear = Obj("CamClear", cameras.transform);
			clear.AddComponent<CameraRudder>();
			GameObject cockpit = Obj("CamCockpit", cameras.transform);
			cockpit.AddComponent<MouseLook>();
			cameraManager.cameraCockpit = cockpit.AddComponent<CameraCockpit>();
			GameObject orbit = Obj("CamOrbit", cameras.transform);
			orbit.AddComponent<CameraOrbit>();
			cameraManager.order = new[] { clear, cockpit, orbit };
			GameObject main = Obj("MainCamera", cameras.transform);
			main.tag = "MainCamera";
			cameraManager.mainCamera = main.AddComponent<Camera>();
			cameraManager.gameCamera = main.AddComponent<TGGameCamera>();
			cameraManager.gameCamera.gameCamera = cameraManager.mainCamera;
			cameraManager.gameCamera.cameraCabine = Obj("CabinCamera", main.transform).AddComponent<Camera>();
			return root;
		}


		/// <summary>The in-flight HUD: the panels, instruments and controls the flight scripts look up.</summary>
		static GameObject BuildHud(string path)
		{
			GameObject root = UI(path.Substring(path.LastIndexOf('/') + 1), null);
			HUDReferenceToDisables references = root.AddComponent<HUDReferenceToDisables>();
			GameObject layout = UI("Layout", root.transform);
			layout.AddComponent<Canvas>();
			CanvasScaler scaler = layout.AddComponent<CanvasScaler>();
			scaler.referenceResolution = new Vector2(1920f, 1080f);
			Transform l = layout.transform;

			TGLandingHelper landing = UI<TGLandingHelper>("LandingHelper", l);
			landing.canvasScaler = scaler;
			landing.landingMarkers.Add(UI("Marker0", landing.transform).GetComponent<RectTransform>());
			landing.landingTarget = UI("Target", landing.transform).GetComponent<RectTransform>();
			landing.landingTargetToRotate = UI("Rotate", landing.landingTarget).GetComponent<RectTransform>();
			landing.landingTargetImage = landing.landingTarget.gameObject.AddComponent<Image>();
			landing.textoDistance = Tmp("Distance", landing.transform);
			landing.textoETA = Tmp("ETA", landing.transform);

			HUDMenu menu = UI<HUDMenu>("Menu", l);
			HUDPause pause = UI<HUDPause>("HUD-Pause", l);
			menu.pauseMenu = pause;
			pause.hudMenu = menu;
			pause.controls = UI("Controls", pause.transform);
			pause.calibrateObj = UI("Calibrate", pause.transform);
			pause.hudControl = UI("HudControl", pause.transform);
			pause.hudWeather = UI("HudWeather", pause.transform);
			pause.gameObject.SetActive(false);

			HUDControls controls = UI<HUDControls>("Controls", l);
			Transform c = controls.transform;
			UI("Panel", c);
			pause.hudC = controls;
			controls.hudPause = pause;
			controls.hudControl = pause.hudControl;
			controls.transformLayout = l;
			controls.verticalTilt = UI("VerticalTilt", c);
			controls.horizontalTilt = UI("HorizontalTilt", c);
			controls.sensivity = UI("Sensivity", c);
			controls.sliderHorizontal = UI<Slider>("SliderHorizontal", c);
			controls.sliderVertical = UI<Slider>("SliderVertical", c);
			controls.sliderSensivity = UI<Slider>("SliderSensivity", c);
			controls.barHorizontal = UI<Image>("BarHorizontal", c);
			controls.barVertical = UI<Image>("BarVertical", c);
			controls.barSensivity = UI<Image>("BarSensivity", c);
			controls.accNormal = UI<Image>("AccNormal", c);
			controls.accSelected = UI<Image>("AccSelected", c);
			controls.joystickNormal = UI<Image>("JoystickNormal", c);
			controls.joystickSelected = UI<Image>("JoystickSelected", c);
			controls.lblHorizontal = Tmp("LabelHorizontal", c);
			controls.lblVertical = Tmp("LabelVertical", c);
			controls.lblSensivity = Tmp("LabelSensivity", c);
			controls.missionStatus = UI<HUDMissionStatus>("MissionStatus", c);
			controls.missionStatus.title = Tmp("Title", controls.missionStatus.transform);
			controls.missionStatus.subtitle = Tmp("Subtitle", controls.missionStatus.transform);
			controls.missionStatus.contador = Tmp("Counter", controls.missionStatus.transform);
			controls.airportPoint = UI("AirportPoint", c);
			controls.gameObject.AddComponent<TGAircraftFacade>().myHudControl = controls;

			HUDInfos infos = UI<HUDInfos>("Infos", l);
			infos.airspeed = Tmp("Speed", infos.transform);
			infos.altitudeAGL = Tmp("Altitude", infos.transform);
			infos.heading = Tmp("Heading", infos.transform);
			infos.yoke = UI("Yoke", infos.transform).GetComponent<RectTransform>();

			HUDThrottle throttle = UI<HUDThrottle>("Throttle", l);
			throttle.slider = throttle.gameObject.AddComponent<Slider>();
			throttle.slider.onValueChanged.AddListener(value => throttle.onValueChange());
			throttle.sliderBackground1 = UI<Image>("Background1", throttle.transform);
			throttle.sliderBackground2 = UI<Image>("Background2", throttle.transform);
			throttle.sliderBackground4 = UI<Image>("Background4", throttle.transform);
			throttle.sliderHandle1 = UI("Handle1", throttle.transform).GetComponent<RectTransform>();
			throttle.sliderHandle2 = UI("Handle2", throttle.transform).GetComponent<RectTransform>();
			throttle.sliderHandle4 = UI("Handle4", throttle.transform).GetComponent<RectTransform>();
			references.hudThrottle = throttle;

			TGMinimapController minimap = UI<TGMinimapController>("Minimap", l);
			minimap.minimapImage = UI<RawImage>("Map", minimap.transform);
			minimap.PlayerMinimapIcon = UI("Player", minimap.transform).GetComponent<RectTransform>();
			minimap.PlayerDestination = UI("Destination", minimap.transform).GetComponent<RectTransform>();

			HUDAbasController abas = UI<HUDAbasController>("Tabs", l);
			abas.bkg = UI("Background", abas.transform).GetComponent<RectTransform>();
			HUDButtonAba tab = UI<HUDButtonAba>("Tab", abas.transform);
			tab.normal = UI<Image>("Normal", tab.transform);
			tab.pressed = UI<Image>("Pressed", tab.transform);
			tab.gaveta = UI("Drawer", tab.transform).GetComponent<RectTransform>();
			tab.gameObject.AddComponent<Button>().onClick.AddListener(() => abas.onClickCamera(tab));

			HUDHidePanels hide = UI<HUDHidePanels>("HidePanels", l);
			hide.canvasScaler = scaler;
			hide.hide = UI<Image>("Hide", hide.transform);
			hide.show = UI<Image>("Show", hide.transform);

			HUDTip tip = UI<HUDTip>("Tip", l);
			tip.label = Tmp("Label", tip.transform);
			tip.imgBKG = UI<Image>("Background", tip.transform);
			tip.rectBKG = tip.imgBKG.GetComponent<RectTransform>();

			HudFlightCompleted completed = UI<HudFlightCompleted>("FlightCompleted", l);
			Transform f = completed.transform;
			completed.FlightNumber = Tmp("FlightNumber", f);
			completed.Hours = Tmp("Hours", f);
			completed.Objectives = Tmp("Objectives", f);
			completed.TotalHours = Tmp("TotalHours", f);
			completed.Ranking = Tmp("Ranking", f);
			completed.waypoints = Tmp("Waypoints", f);
			completed.ObjsTodisableIfDisconnected = new[] { completed.Ranking.gameObject };
			completed.MissionFailed = UI("MissionFailed", f);
			completed.AllInCaseOfFail = UI("Completed", f);
			completed.Header = UI("Header", f);
			completed.MenuBtnFailed = Button("Menu", f, completed.GoToMenu).gameObject;
			completed.VideoBtnFailed = Button("Revive", f, completed.WatchVideo).gameObject;
			completed.WatchVideoHoursBtn = Button("WatchVideo", f, completed.WatchVideoToEarnHours).gameObject;
			completed.video10 = UI("Video10", f);
			completed.TopBorder = UI("TopBorder", f);
			completed.TopBorderFailed = UI("TopBorderFailed", f);
			completed.gameObject.SetActive(false);
			controls.HudCompletedMission = completed.gameObject;

			HUDFadeOut fade = UI<HUDFadeOut>("Fade", l);
			fade.imageToFade = UI<Image>("Image", fade.transform);
			fade.label = Tmp("Label", fade.transform);
			fade.gameObject.SetActive(false);
			references.hudFadeOut = fade;
			return root;
		}

		/// <summary>The GPS map canvas: the map with its cities, the fix popup and the route panel.</summary>
		static GameObject BuildCanvasGps()
		{
			GameObject root = Canvas("CanvasGPS");
			GPSMissionsManager gps = UI<GPSMissionsManager>("GPS", root.transform);
			Transform g = gps.transform;
			gps.Scroll = UI<ScrollRect>("Scroll", g);
			UI("FixesParent", gps.Scroll.transform);
			gps.ScrollRectT = UI("Map", gps.Scroll.transform).GetComponent<RectTransform>();
			gps.MapImageComponent = gps.ScrollRectT.gameObject.AddComponent<RawImage>();
			gps.CityPoints = new RectTransform[Cities.Length];
			gps.cityTexts = new TextMeshProFontResizer[Cities.Length];
			for (int i = 0; i < Cities.Length; i++)
			{
				Image point = UI<Image>(Cities[i].name + "Point", gps.ScrollRectT);
				point.gameObject.AddComponent<OpenCityClickHandler>();
				gps.CityPoints[i] = point.GetComponent<RectTransform>();
				gps.CityPoints[i].anchoredPosition = new Vector2(800f * i - 400f, 0f);
				gps.cityTexts[i] = Tmp(Cities[i].name + "Label", gps.ScrollRectT, Cities[i].name).gameObject.AddComponent<TextMeshProFontResizer>();
			}

			AddRoutePartClickHandler addPart;
			gps.addFixObject = UI("AddFix", g);
			gps.addFixBackground = UI("Background", gps.addFixObject.transform).GetComponent<RectTransform>();
			gps.addFixObjectImage = UI<Image>("Icon", gps.addFixObject.transform);
			gps.addFixObjectText = Tmp("Name", gps.addFixObject.transform);
			gps.addFixObjectFixTypeText = Tmp("Type", gps.addFixObject.transform);
			gps.addFixButtonScript = addPart = UI<AddRoutePartClickHandler>("AddButton", gps.addFixObject.transform);
			gps.addFixObject.SetActive(false);

			gps.routesContent = UI("Routes", g).GetComponent<RectTransform>();
			addPart.routeParentTransform = gps.routesContent;
			addPart.routePartPrefab = EngineHost.Prefab(BuildRoutePart);
			gps.legendControls = UI("Legend", g);
			gps.deleteRouteButton = UI("DeleteRoute", g);
			gps.buyMissionsButton = UI("BuyMissions", g);
			gps.saveRouteButton = UI<SaveCustomRoute>("SaveRoute", g);
			gps.saveButtonText = Tmp("SaveText", gps.saveRouteButton.transform);
			gps.currentRewardHours = Tmp("RewardHours", g);
			gps.currentRewardCash = Tmp("RewardCash", g);
			gps.routePartsTitle = Tmp("RouteTitle", g);
			return root;
		}

		/// <summary>A row of the route panel, with the button that removes it.</summary>
		static GameObject BuildRoutePart()
		{
			RoutePartInfo part = UI<RoutePartInfo>("RoutePart", null);
			UI<Image>("ImageWaypointIcon", part.transform);
			Tmp("WaypointText", part.transform);
			Tmp("DistanceText", part.transform);
			Tmp("ETEText", part.transform);
			part.removeRoutePartHandler = UI<RemoveRoutePartClickHandler>("Remove", part.transform);
			return part.gameObject;
		}
	}
}
