// The flight school: its way in from the menu, the FSCanvas prefab with the lesson tree, the lesson prefabs
// (MissionPrefabs/<Path>) flown in GameScene, and the parts of the aircraft and the HUD the lessons look up.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>A lesson as the FSCanvas prefab holds it: its data, the lessons it opens, its prefab's kind.</summary>
		class Lesson
		{
			public string title, aircraft, aircraftName, from, fromRunway, to, toRunway, path, description;
			/// <summary>
			/// Each entry in children is an index into Lessons. The empty-array default lets the
			/// parent lookup and the link loop in BuildFsCanvas run without null checks for lessons
			/// that open nothing.
			/// </summary>
			public int[] children = new int[0];
		}

		/// <summary>
		/// A lesson's position in this array is its id in FlightSchoolMissionData and its button's
		/// Index. Its parent is the first lesson whose children list it. Lesson 1 gets parent 0.
		/// Lessons 0, 3, 4 and 5 appear in no children list, so their parentID is -1.
		/// </summary>
		static readonly Lesson[] Lessons =
		{
			new Lesson { title = "Taxi", aircraft = "cessna_172", aircraftName = "Cessna 172", from = "tncm", fromRunway = "10", to = "tncm", toRunway = "28", path = "Taxi", description = "Roll through the checkpoint and stop on the runway.", children = new[] { 1, 2, 6 } },
			new Lesson { title = "Landing permission", aircraft = "learjet_45", aircraftName = "Learjet 45", from = "inair", fromRunway = "10", to = "tncm", toRunway = "10", path = "LandingPermission", description = "Fly around the airport until the runway is clear, then land." },
			new Lesson { title = "Escort", aircraft = "learjet_45", aircraftName = "Learjet 45", from = "inair", fromRunway = "10", to = "tncm", toRunway = "10", path = "Escort", description = "Keep close to the helicopter down to the airport." },
			new Lesson { title = "Follow the UFO", aircraft = "learjet_45", aircraftName = "Learjet 45", from = "inair", fromRunway = "10", to = "tncm", toRunway = "10", path = "Ufo", description = "Catch up with the UFO and follow it." },
			new Lesson { title = "Take down the target", aircraft = "learjet_45", aircraftName = "Learjet 45", from = "inair", fromRunway = "10", to = "tncm", toRunway = "10", path = "Target", description = "Fire at the flying target, then land." },
			new Lesson { title = "Land on the bus", aircraft = "cessna_172", aircraftName = "Cessna 172", from = "inair", fromRunway = "10", to = "tncm", toRunway = "10", path = "Bus", description = "Land on the roof of the moving bus." },
			new Lesson { title = "Start the engine", aircraft = "cessna_172", aircraftName = "Cessna 172", from = "tncm", fromRunway = "10", to = "tncm", toRunway = "28", path = "StartEngine", description = "Start the engine, roll down the runway and take off." },
		};

		/// <summary>
		/// Builders are registered by name. The prefix registration sends every path that starts
		/// with MissionPrefabs/ to BuildLessonPrefab, which receives the whole path and reads the
		/// lesson name from its last segment.
		/// </summary>
		static void RegisterFlightSchoolPrefabs()
		{
			EngineHost.RegisterPrefab("FSCanvas", BuildFsCanvas);
			EngineHost.RegisterPrefabPrefix("MissionPrefabs/", BuildLessonPrefab);
			EngineHost.RegisterPrefab("TutorialFSMission", BuildStartEngineSteps);
		}

		// ---- menu ----

		/// <summary>The menu's way into the school, and the sky's reflection probe, sky camera and rain manager and
		/// the preview camera that the school's preview aircraft and its camera's fog use.</summary>
		static void BuildMenuFlightSchool(GameObject canvas)
		{
			// The school's entry button gets the menu canvas's RectTransform as its parent and
			// calls LoadFlightSchool on click.
			FSGoToFlightSchool school = UI<FSGoToFlightSchool>("FlightSchool", canvas.transform);
			school.parent = canvas.GetComponent<RectTransform>();
			school.gameObject.AddComponent<Button>().onClick.AddListener(school.LoadFlightSchool);
			// SkyDome must already exist and carry a TOD_WeatherManager. If Find returns null, the
			// probe's parent lookup and the rain manager's weatherManager lines fail.
			GameObject skyDome = GameObject.Find("SkyDome");
			TOD_ReflectionProbe probe = Obj("SkyDome-ReflectionProbe", skyDome.transform).AddComponent<TOD_ReflectionProbe>();
			probe.probe = probe.GetComponent<ReflectionProbe>();
			TOD_RainManager rain = Obj("RainManager").AddComponent<TOD_RainManager>();
			rain.RainEnabled = false;
			rain.weatherManager = skyDome.GetComponent<TOD_WeatherManager>();
			// The sky camera's TOD_Camera goes to the weather manager that the rain manager holds,
			// so the sky setup depends on the SkyDome found above.
			GameObject skyCamera = Obj("SkyCamera");
			skyCamera.AddComponent<Camera>();
			rain.weatherManager.tod_Camera = skyCamera.AddComponent<TOD_Camera>();
			rain.ThunderWhiteOBJ = Obj("ThunderWhite", rain.transform);
			rain.ThunderWhiteOBJ.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			rain.tod_rain = Obj("Rain", rain.transform).AddComponent<TOD_Rain>();
			// The tag lets the camera be found as the main camera. Its one DepthOfField is shared
			// by the rotate animation and the preview controller, whose only animation is that
			// rotation.
			GameObject camera = Obj("MainCamera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			DepthOfField depth = camera.AddComponent<DepthOfField>();
			CameraRotateTop rotate = camera.AddComponent<CameraRotateTop>();
			rotate.depthOfField = depth;
			CameraAnimationController preview = camera.AddComponent<CameraAnimationController>();
			preview.depthOfField = depth;
			preview.cameraAnimations = new CameraAnimation[] { rotate };
		}

		/// <summary>The school: the lesson tree with its buttons and links, zoom, fly and unlock buttons, certificate.</summary>
		static GameObject BuildFsCanvas()
		{
			GameObject root = UI("FSCanvas", null);
			Transform r = root.transform;
			FlightSchoolReader reader = root.AddComponent<FlightSchoolReader>();
			reader.Background = UI<Image>("Background", r);
			// Two blank sprites, in the order Locked then Unlocked.
			reader.LockedSprite = new[] { BlankSprite("Locked"), BlankSprite("Unlocked") };

			ScrollRect scroll = UI<ScrollRect>("Scroll", r);
			RectTransform content = UI("Content", scroll.transform).GetComponent<RectTransform>();
			scroll.content = content;
			FSZoomTree zoom = root.AddComponent<FSZoomTree>();
			zoom.Scroll = scroll;
			zoom.Content = content;
			zoom.ZoomSlider = UI<Slider>("Zoom", r);
			// With Unity's default slider maximum of 1, zoom runs from 0.17 to 1. Every change
			// calls UpdateSize on the zoom tree.
			zoom.ZoomSlider.minValue = 0.17f;
			zoom.ZoomSlider.onValueChanged.AddListener(value => zoom.UpdateSize());
			zoom.FadeImg = UI<Image>("Fade", r);
			reader.fsZoom = zoom;

			reader.AllMissions = new List<FlightSchoolMissionData>();
			reader.fsBtnSelect = new List<FSButtonSelect>();
			// The mission data, the button and the lesson share the index i, so AllMissions[i],
			// fsBtnSelect[i] and Lessons[i] describe the same lesson.
			for (int i = 0; i < Lessons.Length; i++)
			{
				Lesson lesson = Lessons[i];
				// The reward strings "0.5" and "100" match the button labels "0.5H" and "$ 100"
				// set below. The livery path is built from the aircraft, for example
				// Aircraft/Materials/cessna_172_school.
				reader.AllMissions.Add(new FlightSchoolMissionData
				{
					id = i, parentID = Array.FindIndex(Lessons, l => Array.IndexOf(l.children, i) >= 0), Title = lesson.title,
					Airplane = lesson.aircraft, AirplaneName = lesson.aircraftName, Description = lesson.description, city = "SaintMartin",
					from = lesson.from, to = lesson.to, fromRunway = lesson.fromRunway, toRunway = lesson.toRunway, timeReward = "0.5",
					moneyReward = "100", longDescription = lesson.description, Path = lesson.path,
					livery = "Aircraft/Materials/" + lesson.aircraft + "_school", opacity = "Aircraft/Materials/" + lesson.aircraft + "_opacity",
				});
				FSButtonSelect button = UI<FSButtonSelect>("Lesson" + (i + 1), content);
				// Buttons sit in one row 600 units apart: lesson index 3 sits at x = 1800.
				button.GetComponent<RectTransform>().anchoredPosition = new Vector2(600f * i, 0f);
				button.gameObject.AddComponent<Button>().onClick.AddListener(button.SelectBtn);
				Transform b = button.transform;
				button.fsReader = reader;
				button.Index = i;
				button.Title = Tmp("Title", b, lesson.title.ToUpper());
				// Airport and runway are joined with a space and upper-cased, so tncm and 10 show
				// as TNCM 10.
				button.FromAirport = Tmp("From", b, lesson.from.ToUpper() + " " + lesson.fromRunway);
				button.ToAirport = Tmp("To", b, lesson.to.ToUpper() + " " + lesson.toRunway);
				button.AirplaneName = Tmp("Aircraft", b, lesson.aircraftName.ToUpper());
				button.MoneyReward = Tmp("MoneyReward", b, "$ 100");
				button.HourReward = Tmp("HourReward", b, "0.5H");
				button.LongDescriptionBitmap = Tmp("Description", b, lesson.description);
				button.SelectedObj = UI("Selected", b);
				button.Triangles = UI("Triangles", b);
				button.MissionState = UI<Image>("State", b);
				button.CityImage = UI<Image>("City", b);
				button.SelectedRect = button.SelectedObj.GetComponent<RectTransform>();
				reader.fsBtnSelect.Add(button);
			}
			// Links are made in a second pass because a child can have a higher index than its
			// parent. Taxi (0) opens lesson 6, whose button does not exist yet during the first
			// loop.
			for (int i = 0; i < Lessons.Length; i++)
				foreach (int child in Lessons[i].children)
				{
					// The link's end points repeat the two buttons' anchored positions. Link1-7
					// runs from (0, 0) to (3600, 0).
					reader.fsBtnSelect[i].Children.Add(reader.fsBtnSelect[child]);
					UILineTextureRenderer link = UI<UILineTextureRenderer>("Link" + (i + 1) + "-" + (child + 1), content);
					link.material = new Material();
					link.Points = new[] { new Vector2(600f * i, 0f), new Vector2(600f * child, 0f) };
					link.gameObject.AddComponent<FSAnimateOffset>();
				}

			FSFlyBtn fly = UI<FSFlyBtn>("Fly", r);
			fly.gameObject.AddComponent<Button>().onClick.AddListener(fly.Fly);
			reader.FlyBtn = fly.gameObject;
			// The unlock button is a store item for the product id unlockfsmissions.
			reader.UnlockMissionsBtn = StoreItem("unlockfsmissions", r, null).gameObject;

			FSCertificate certificate = UI<FSCertificate>("CertificateButton", r);
			certificate.gameObject.AddComponent<Button>().onClick.AddListener(certificate.OpenCertificate);
			certificate.LockMask = UI("Lock", certificate.transform);
			certificate.Effect = UI("Effect", certificate.transform);
			certificate.Certificate = UI("Certificate", r);
			certificate.PlayerName = Tmp("PlayerName", certificate.Certificate.transform);
			certificate.PlayerPhoto = UI<RawImage>("PlayerPhoto", certificate.Certificate.transform);
			certificate.Certificate.AddComponent<FSAnimateOffsetCertificate>().image = UI<RawImage>("Shine", certificate.Certificate.transform);
			Button("Close", certificate.Certificate.transform, certificate.CloseCertificate);
			// The certificate panel starts hidden; the button's OpenCertificate and the panel's
			// Close button switch it.
			certificate.Certificate.SetActive(false);
			reader.fsCertificate = certificate;
			return root;
		}

		// ---- the aircraft and the HUD: what the lessons and the school's preview look up ----
		/// <summary>The HUD's lesson parts: the arrow to the next checkpoint, the fixed hint, the instructor's tip,
		/// the lesson text in the pause menu, the missile button, and a checkpoint label on the landing marker.</summary>
		static void AddFlightSchoolHud(HUDReferenceToDisables references, Transform layout, CanvasScaler scaler)
		{
			// Find needs BuildHud to have made LandingHelper with its child Marker0 before this
			// runs; otherwise Find returns null and the label has no parent to attach to.
			Tmp("Label", layout.Find("LandingHelper/Marker0"));

			SetaPointToMission arrow = UI<SetaPointToMission>("Arrow", layout);
			arrow.rectArrow = UI("Pointer", arrow.transform).GetComponent<RectTransform>();
			// The arrow gets the HUD's CanvasScaler, the same one the landing helper and the
			// hide-panels control use.
			arrow.canvasScaler = scaler;

			references.FixedHint = UI("FixedHint", layout);
			Tmp("Text", references.FixedHint.transform);

			FSHudTip tip = UI<FSHudTip>("FSTip", layout);
			tip.label = Tmp("Label", tip.transform);
			tip.imgBKG = UI<Image>("Background", tip.transform);
			// The tip's background is black at 60 percent opacity.
			tip.imgBKG.color = new Color(0f, 0f, 0f, 0.6f);
			tip.rectBKG = tip.imgBKG.GetComponent<RectTransform>();
			tip.Instructor = UI<Image>("Instructor", tip.transform);

			// The lesson text goes into a new Lesson panel under the pause menu, which BuildHud
			// creates before calling this method.
			UI<TextMeshProUGUI>("Text", UI("Lesson", layout.Find("HUD-Pause")).transform).gameObject.AddComponent<FSHudTextPause>();
			HudFlightCompleted completed = layout.Find("FlightCompleted").GetComponent<HudFlightCompleted>();
			// The Continue button is placed under the completed part of the flight-completed panel
			// and leads to the menu, like that panel's Menu button.
			Button("Continue", completed.AllInCaseOfFail.transform, completed.GoToMenu);

			FSCreateMissile missiles = UI<FSCreateMissile>("FireMissile", layout);
			missiles.gameObject.AddComponent<Button>().onClick.AddListener(missiles.FireMissile);
			missiles.MissilePrefab = EngineHost.Prefab(BuildMissile);
			// The missile button starts hidden; HUDReferenceToDisables keeps it under
			// FireMissileBtn.
			missiles.gameObject.SetActive(false);
			references.FireMissileBtn = missiles.gameObject;
		}

		/// <summary>
		/// The kinematic Rigidbody keeps gravity and collisions from moving the missile. Because
		/// Unity sends trigger events only when one of the two colliders has a Rigidbody, it also
		/// lets the trigger sphere report hits.
		/// </summary>
		static GameObject BuildMissile()
		{
			GameObject missile = Obj("Missile");
			missile.AddComponent<Rigidbody>().isKinematic = true;
			missile.AddComponent<SphereCollider>().isTrigger = true;
			FSInteligentMissiles guide = missile.AddComponent<FSInteligentMissiles>();
			guide.Explosion = Explosion("Explosion", missile.transform);
			// The explosion is a child of the missile and starts inactive.
			guide.Explosion.SetActive(false);
			return missile;
		}

		/// <summary>
		/// A particle system with FSDestroyAfterTime, used both as the missile's child and, with a
		/// null parent, as the flying target's prefab.
		/// </summary>
		static GameObject Explosion(string name, Transform parent)
		{
			GameObject explosion = Obj(name, parent);
			explosion.AddComponent<ParticleSystem>();
			explosion.AddComponent<FSDestroyAfterTime>();
			return explosion;
		}

		/// <summary>The start-the-engine lesson's steps on the HUD (TutorialFSMission): open the engines' tab, turn the
		/// switch on, hold start, open the control tab, move the rudder; each shown in its turn.</summary>
		static GameObject BuildStartEngineSteps()
		{
			GameObject root = UI("TutorialFSMission", null);
			FSStartEngineTutorial steps = root.AddComponent<FSStartEngineTutorial>();
			// The order of the names is the order of Sequences. Every step starts inactive.
			steps.Sequences = Array.ConvertAll(new[] { "EnginesTab", "Switch", "Start", "ControlTab", "Rudder" }, name => UI(name, root.transform));
			foreach (GameObject step in steps.Sequences) step.SetActive(false);
			return root;
		}

		// ---- lessons ----

		/// <summary>A runway's two thresholds in the city's world, from the shipped runway data.</summary>
		static void RunwayEnds(City city, string icao, string number, out Vector3 start, out Vector3 end)
		{
			// If no line matches, both ends stay at the world origin.
			start = end = Vector3.zero;
			// Each line is trimmed, which also drops a trailing carriage return, and split on '|'.
			// Only lines with exactly seven fields for the asked airport count: field 1 and field
			// 4 are the two runway numbers, fields 2-3 and 5-6 their ends' coordinates.
			foreach (string runway in Resources.Load<TextAsset>("Runways").text.Split('\n'))
			{
				string[] r = runway.Trim().Split('|');
				if (r.Length != 7 || r[0] != icao) continue;
				Vector3 a = city.WorldPosition(Num(r[2]), Num(r[3])), b = city.WorldPosition(Num(r[5]), Num(r[6]));
				// Start is always the threshold of the asked number. Asking for 28 on a line
				// listed as 10 then 28 matches field 4 and swaps the ends. A later matching line
				// overwrites an earlier one.
				if (r[1] == number) { start = a; end = b; }
				else if (r[4] == number) { start = b; end = a; }
			}
		}

		static Transform Point(string name, Transform parent, Vector3 position, Vector3 forward)
		{
			Transform t = Obj(name, parent).transform;
			t.localPosition = position;
			// The point faces along the given direction in its parent's space.
			t.localRotation = Quaternion.LookRotation(forward);
			return t;
		}

		/// <summary>A checkpoint: a trigger sphere, or the landing box on the runway.</summary>
		static Transform Checkpoint(string name, Transform parent, Vector3 position, Vector3 forward, Vector3 box)
		{
			Transform t = Point(name, parent, position, forward);
			// A zero box means a 60-unit trigger sphere; any other size makes a trigger box of
			// that size. Both get an FSTriggerController.
			if (box == Vector3.zero) t.gameObject.AddComponent<SphereCollider>().radius = 60f;
			else t.gameObject.AddComponent<BoxCollider>().size = box;
			t.GetComponent<Collider>().isTrigger = true;
			t.gameObject.AddComponent<FSTriggerController>();
			return t;
		}

		/// <summary>A lesson prefab: the controller of its kind, the start point, its checkpoints on TNCM's
		/// runway 10, and the other actors of its kind.</summary>
		static GameObject BuildLessonPrefab(string path)
		{
			// MissionPrefabs/Taxi gives Taxi. With no slash, LastIndexOf returns -1, so the whole
			// path is kept.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Vector3 a, b;
			RunwayEnds(Cities[0], "TNCM", "10", out a, out b);
			// Every checkpoint is placed as a distance along this unit vector from threshold a of
			// runway 10 toward its far end b.
			Vector3 along = (b - a).normalized;
			GameObject root = Obj(name);
			Transform t = root.transform;
			FSMissionController lesson = root.AddComponent<FSMissionController>();
			lesson.TotalObjectives = 1;
			// The landing box is 60 wide, 30 high and half the runway long: a 2000-unit runway
			// gives a 1000-unit box.
			Vector3 landing = new Vector3(60f, 30f, (b - a).magnitude * 0.5f);
			switch (name)
			{
				// The ground lessons return here and skip the in-air setup below.
				case "Taxi":
					lesson.MissionType = FSMissionController.FSMissionType.Tour;
					Point("StartPoint", t, a + along * 50f, along);
					Checkpoint("WayPoint1", t, a + along * 350f, along, Vector3.zero);
					// Taxi's last checkpoint is the landing box, centred at 60 percent of the
					// runway's length.
					Checkpoint("WayPointLast", t, a + along * (b - a).magnitude * 0.6f, along, landing);
					return root;
				case "StartEngine":
					lesson.MissionType = FSMissionController.FSMissionType.StartEngineAndTakeOff;
					lesson.TotalObjectives = 2;
					Point("StartPoint", t, a + along * 50f, along);
					Checkpoint("WayPoint1", t, a + along * 350f, along, Vector3.zero);
					Checkpoint("WayPoint2", t, a + along * 900f, along, Vector3.zero);
					// The take-off goal is 1400 along the runway and 150 up, and its sphere is
					// widened from 60 to 200.
					Checkpoint("WayPointLast", t, a + along * 1400f + Vector3.up * 150f, along, Vector3.zero).GetComponent<SphereCollider>().radius = 200f;
					return root;
			}
			// the lessons that start in the air, on the approach to runway 10
			Point("StartPoint", t, a - along * 3000f + Vector3.up * 300f, along);
			lesson.AccelerateAirplaneOnAir = true;
			lesson.MaxDistanceFromTarget = 800f;
			lesson.MaxChasingTime = 10f;
			// For Bus, the three waypoints lie along the runway at 500, 900 and 1300. For the
			// others they step down the approach: 200 up at 1500 out, 120 up at 800 out, then 30
			// up over the threshold.
			bool ground = name == "Bus";
			Checkpoint("WayPoint1", t, ground ? a + along * 500f : a - along * 1500f + Vector3.up * 200f, along, Vector3.zero);
			Checkpoint("WayPoint2", t, ground ? a + along * 900f : a - along * 800f + Vector3.up * 120f, along, Vector3.zero);
			Checkpoint("WayPoint3", t, ground ? a + along * 1300f : a + Vector3.up * 30f, along, Vector3.zero);
			// Every in-air lesson ends in the landing box centred at the runway's middle.
			Checkpoint("WayPointLast", t, a + along * (b - a).magnitude * 0.5f, along, landing);
			switch (name)
			{
				case "LandingPermission":
					lesson.MissionType = FSMissionController.FSMissionType.FlyAroundAirportWaitingForLandPermission;
					Point("Traffic", t, a - along * 2500f + Vector3.up * 250f, along).gameObject.AddComponent<FSAirplaneLandingPermission>().Speed = 60f;
					break;
				case "Escort":
					lesson.MissionType = FSMissionController.FSMissionType.EscortAirplaneToAirport;
					lesson.Target = Point("Helicopter", t, a - along * 2700f + Vector3.up * 280f, along);
					FSWayPointFollow escorted = lesson.Target.gameObject.AddComponent<FSWayPointFollow>();
					escorted.Airplane = true;
					escorted.Speed = 60f;
					FSHelicopter helicopter = lesson.Target.gameObject.AddComponent<FSHelicopter>();
					helicopter.Main = Obj("MainRotor", lesson.Target).transform;
					helicopter.BackRotor = Obj("BackRotor", lesson.Target).transform;
					break;
				case "Ufo":
					lesson.MissionType = FSMissionController.FSMissionType.FollowUFO;
					lesson.Target = Point("Ufo", t, a - along * 2500f + Vector3.up * 300f, along);
					lesson.Target.gameObject.AddComponent<FSWayPointFollow>().Speed = 70f;
					lesson.Target.gameObject.AddComponent<FSUfo>();
					break;
				case "Target":
					lesson.MissionType = FSMissionController.FSMissionType.TakeDownFlyingTarget;
					// The flying target is itself a trigger checkpoint with a kinematic Rigidbody,
					// 2000 back and 300 up.
					Transform target = Checkpoint("Target", t, a - along * 2000f + Vector3.up * 300f, along, Vector3.zero);
					target.gameObject.AddComponent<Rigidbody>().isKinematic = true;
					FSWayPointFollow flying = target.gameObject.AddComponent<FSWayPointFollow>();
					flying.Speed = 40f;
					flying.Explosion = EngineHost.Prefab(() => Explosion("Explosion", null));
					break;
				case "Bus":
					lesson.MissionType = FSMissionController.FSMissionType.LandOnMovingBus;
					Transform bus = Point("Bus", t, a + along * 300f, along);
					// The bus carries a 3 by 3 by 12 trigger box.
					bus.gameObject.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 12f);
					bus.GetComponent<BoxCollider>().isTrigger = true;
					FSWayPointFollow driving = bus.gameObject.AddComponent<FSWayPointFollow>();
					driving.Bus = true;
					driving.Speed = 20f;
					Obj("Body", bus);
					for (int i = 1; i <= 4; i++) Obj("Wheel" + i, bus);
					bus.gameObject.AddComponent<FSBusWheels>();
					break;
				default:
					// An unknown name gives null.
					return null;
			}
			return root;
		}
	}
}
