// The aircraft prefabs: the systems' parts (engine starter sounds, cockpit levers, jet exhaust, lights,
// control surfaces).
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The systems' parts, and the flight model's pitch, roll, yaw and banked-turn effects tuned to the
		/// body's inertia (no auto-levelling, which would fight the autopilot's attitude), as the prefab's inspector
		/// holds them.</summary>
		static void BuildAircraftSystems(GameObject root, bool light)
		{
			Transform t = root.transform;
			TGAircraft aircraft = root.GetComponent<TGAircraft>();
			// The body's inertia tensor comes from its mass and colliders; dividing by 60 scales
			// it into the effect values, taking pitch from the x axis, roll from z and yaw from y.
			Vector3 inertia = root.GetComponent<Rigidbody>().inertiaTensor / 60f;
			aircraft.m_PitchEffect = inertia.x;
			aircraft.m_RollEffect = inertia.z;
			aircraft.m_YawEffect = 0.2f * inertia.y;
			aircraft.m_BankedTurnEffect = 0.05f * inertia.y;
			aircraft.m_AutoRollLevel = aircraft.m_AutoPitchLevel = aircraft.m_AutoTurnPitch = 0f;
			Transform model = t.Find("Model");
			Transform sounds = t.Find("Sounds");
			TGAircraftCreator creator = root.GetComponent<TGAircraftCreator>();

			// Every engine gets starter and shutdown sounds; continue skips only the jet exhaust
			// for light aircraft.
			foreach (TGTurbineManager engine in root.GetComponent<TGEnginesManager>().engines)
			{
				engine.starter = Sound("Starter", engine.transform);
				engine.turningOff = Sound("TurningOff", engine.transform);
				if (light) continue;
				JetEngineManager jet = engine.gameObject.AddComponent<JetEngineManager>();
				jet.emiter = Obj("Exhaust", engine.transform).AddComponent<ParticleSystem>();
			}

			Transform cockpit = Obj("Cockpit", model).transform;
			LEVERThrottle throttle = Obj("LeverThrottle", cockpit).AddComponent<LEVERThrottle>();
			// The reverse lever and the speed-brake lever exist only on non-light aircraft.
			if (!light) throttle.reverseTransform = Obj("LeverReverse", throttle.transform).transform;
			Obj("LeverFlap", cockpit).AddComponent<LEVERFlap>();
			Obj("LeverGear", cockpit).AddComponent<LEVERGear>();
			if (!light) Obj("LeverSpeedBreak", cockpit).AddComponent<LEVERSpeedBreak>();
			Obj("CockpitLight", cockpit).AddComponent<TGCockpitLight>().cockpitLight = Obj("Lamp", cockpit).AddComponent<Light>();
			NightLight night = Obj("NightLight", model).AddComponent<NightLight>();
			night.light = night.gameObject.AddComponent<Light>();

			Transform lights = Obj("Lights", model).transform;
			// The array is indexed by each group's integer value, which fits only while the enum's
			// values run from zero without gaps.
			GameObject[] lamps = new GameObject[Enum.GetValues(typeof(TGAircraftFacade.Lights)).Length];
			foreach (TGAircraftFacade.Lights group in Enum.GetValues(typeof(TGAircraftFacade.Lights)))
			{
				TGLight lamp = Obj(group.ToString(), lights).AddComponent<TGLight>();
				lamp.lightGroup = group;
				lamp.glowTransform = Obj("Glow", lamp.transform).transform;
				lamp.projectionTransform = Obj("Projection", lamp.transform).transform;
				lamp.scale = Vector3.one;
				// Only the Strobe group blinks.
				lamp.isBlink = group == TGAircraftFacade.Lights.Strobe ? TGLight.LIGHT_BLINK : TGLight.LIGHT_NORMAL;
				lamps[(int)group] = lamp.gameObject;
			}
			creator.lstLightsVetor = lamps;
			// The gear's front light is the Landing lamp, so this must follow the loop that fills
			// lamps.
			root.GetComponent<GearManager>().farolFront = lamps[(int)TGAircraftFacade.Lights.Landing].GetComponent<TGLight>();

			AirplaneController controller = root.GetComponent<AirplaneController>();
			// One chained assignment sets ailerons, elevators and spoilers to swing about the same
			// right axis.
			controller.aileronAxis = controller.elevatorAxis = controller.spoilersAxis = Vector3.right;
			controller.rudderAxis = Vector3.up;
			controller.surfaceMaxAngle = 20f;
			controller.rudderMaxAngle = 25f;
			controller.spoilerMaxAngle = 45f;
			controller.aileronsLeft = new[] { Obj("AileronLeft", model) };
			controller.aileronsRight = new[] { Obj("AileronRight", model) };
			controller.elevatorsLeft = new[] { Obj("ElevatorLeft", model) };
			controller.elevatorsRight = new[] { Obj("ElevatorRight", model) };
			controller.rudders = new[] { Obj("Rudder", model) };
			// A light aircraft returns here, leaving both spoiler arrays unset.
			if (light) return;
			controller.spoilersLeft = new[] { Obj("SpoilerLeft", model) };
			controller.spoilersRight = new[] { Obj("SpoilerRight", model) };
		}
	}
}
