// The aircraft prefabs.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>An aircraft: body, engines, flaps, gear, wheels on ground-check triggers, cameras and
		/// sounds, with the parts TGAircraft and its dependencies look up.</summary>
		static GameObject BuildAircraft(string path)
		{
			// Paths with a /Materials/ segment yield null rather than an aircraft.
			if (path.Contains("/Materials/")) return null;
			// For a path such as Aircraft/x/y the name is y, which drives Kind, the ww1 and
			// helicopter checks and the airbus wing check in BuildAircraftLook.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			TGAircraftBuilder.AircraftPadrao kind = Kind(name);
			// light chooses the mass and hull size below, the spoiler flag, a propeller over jet
			// exhaust, and the skipped jet parts in BuildAircraftSystems.
			bool light = kind == TGAircraftBuilder.AircraftPadrao.Cessna || kind == TGAircraftBuilder.AircraftPadrao.WW2;
			GameObject root = Obj(name);
			Transform t = root.transform;

			Rigidbody body = root.AddComponent<Rigidbody>();
			body.mass = light ? 1000f : 10000f;
			BoxCollider hull = root.AddComponent<BoxCollider>();
			hull.size = light ? new Vector3(2f, 1.5f, 8f) : new Vector3(5f, 4f, 40f);
			// Raising the centre by half the height puts the box's bottom at the root's origin:
			// 0.75 for a light aircraft, 2 otherwise.
			hull.center = new Vector3(0f, hull.size.y / 2f, 0f);

			TGAircraft aircraft = root.AddComponent<TGAircraft>();
			// Power and lift factor scale with mass: 8000 and 4 for a light aircraft, 80000 and 40
			// for a heavy one.
			aircraft.m_MaxEnginePower = body.mass * 8f;
			aircraft.lFactor = body.mass / 250f;
			TGAircraftInfo info = root.AddComponent<TGAircraftInfo>();
			info.aircraftName = name;
			info.prefabName = name;
			info.aircraftType = kind;
			// Three quarters of the hull length: 6 for a light aircraft, 30 for a heavy one.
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
			// The Back marker sits at the tail, half the length behind the origin: z -4 or -20.
			creator.aircraftBack.localPosition = new Vector3(0f, 0f, -hull.size.z / 2f);
			AircraftLooks(name, info);

			TGTurbineManager engine = Obj("Engine", t).AddComponent<TGTurbineManager>();
			creator.lstTurbinesVetor = new[] { engine.gameObject };
			GameObject cameras = Obj("CAMERAS", t);
			TGEnginesManager engines = root.AddComponent<TGEnginesManager>();
			engines.engines = new[] { engine };
			engines.cameras = cameras;

			TGPlaneSoundControl soundControl = root.AddComponent<TGPlaneSoundControl>();
			soundControl.Roll = creator.soundRoll.GetComponent<AudioSource>();
			soundControl.Stall = creator.soundStall.GetComponent<AudioSource>();
			soundControl.Explosion = creator.soundExplosion.GetComponent<AudioSource>();
			// Each fieldname altitude10 up to altitude1000 is looked up by reflection; if a name
			// has no public field, GetField returns null and SetValue throws. BuildAircraftLook
			// later gives these Altitude sources their clips.
			foreach (int feet in new[] { 10, 20, 30, 40, 50, 100, 200, 300, 400, 500, 1000 })
				typeof(TGPlaneSoundControl).GetField("altitude" + feet).SetValue(soundControl, Sound("Altitude" + feet, sounds));

			FlapManager flaps = root.AddComponent<FlapManager>();
			// Four flap settings in degrees, from 1 up to 45.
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
			// Names and times are paired by index, one second for each of the four animations.
			controller.animationNames = new[] { "Flaps", "Gear", "Reverse", "Wing" };
			controller.animationTimes = new float[] { 1f, 1f, 1f, 1f };
			root.AddComponent<TGWheelsManager>();
			root.AddComponent<TGAutoPilot>();
			root.AddComponent<TGDestroyAircraft>();
			root.AddComponent<JoystickManche>();

			Animation animation = Obj("Anim", t).AddComponent<Animation>();
			animation.AddClip(new AnimationClip { name = "Take 001", length = 10f }, "Take 001");

			TGCenterOfMass centerOfMass = Obj("CenterOfMass", t).AddComponent<TGCenterOfMass>();
			centerOfMass.centerDummie = Obj("Dummie", centerOfMass.transform).transform;

			TGMainWheels mainWheels = Obj("Wheels", t).AddComponent<TGMainWheels>();
			// The nose wheel goes a third of the length forward, the two mains at the hull's sides
			// a twelfth of the length aft; a light aircraft gets mains at x ±1, z about -0.67.
			float half = hull.size.z / 3f;
			// The nose wheel is created first, so it is the first TGNovaWheel BuildAircraftLook
			// finds and the one it marks as the front strut.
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
			// The shadow transform hangs from the aircraft root, not from the shadow camera.
			shadow.shadowTrasform = Obj("Shadow", t).transform;
			Obj("ShadowMesh", shadow.shadowTrasform);

			CameraManager cameraManager = cameras.AddComponent<CameraManager>();
			BuildAircraftCameras(cameraManager, cameras, t, model, hull.size, info.aircraftSize);
			// The main camera is made after BuildAircraftCameras has filled cameraManager.order,
			// so it is not one of the stepped views.
			GameObject main = Obj("MainCamera", cameras.transform);
			// The MainCamera tag lets Camera.main find this camera.
			main.tag = "MainCamera";
			cameraManager.mainCamera = main.AddComponent<Camera>();
			cameraManager.gameCamera = main.AddComponent<TGGameCamera>();
			cameraManager.gameCamera.gameCamera = cameraManager.mainCamera;
			cameraManager.gameCamera.cameraCabine = Obj("CabinCamera", main.transform).AddComponent<Camera>();
			BuildMainCameraParts(cameraManager.mainCamera);
			// These builders read components and children made above (Sounds, Model, engines,
			// wheels, GearManager, AirplaneController, the stick), so they must run after them.
			AddCrashParts(root, hull);
			BuildAircraftSystems(root, light);
			BuildAircraftWeather(root, main);
			BuildAircraftLook(root, name, light);
			// ww1 is tested first because Kind also files ww1 names under WW2.
			if (name.StartsWith("ww1")) root.AddComponent<TGWW1ChangeFlight>();
			else if (kind == TGAircraftBuilder.AircraftPadrao.WW2) root.AddComponent<TGWW2ChangeFlight>();
			else if (kind == TGAircraftBuilder.AircraftPadrao.Fighter) root.AddComponent<TGWarFighterChangeFlight>();
			if (name.StartsWith("helicopter")) BuildHelicopter(root);
			return root;
		}

		/// <summary>The kind of a built aircraft, by its prefab's name: propeller aircraft and drones as the Cessna,
		/// WWI and WWII fighters as WW2, modern fighters as Fighter, the airliners, business jets and the shuttle as
		/// the jets (the helicopter is made one by its own builder).</summary>
		static TGAircraftBuilder.AircraftPadrao Kind(string name)
		{
			// The first prefix that matches decides the kind.
			if (name.StartsWith("cessna") || name.StartsWith("baron") || name.StartsWith("uav")) return TGAircraftBuilder.AircraftPadrao.Cessna;
			if (name.StartsWith("ww1") || name.StartsWith("ww2")) return TGAircraftBuilder.AircraftPadrao.WW2;
			if (name.StartsWith("modern")) return TGAircraftBuilder.AircraftPadrao.Fighter;
			// Any name no earlier test claims, the helicopter included, is a jet here.
			return TGAircraftBuilder.AircraftPadrao.Jato;
		}
	}
}
