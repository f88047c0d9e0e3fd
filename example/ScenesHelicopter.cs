// The helicopter: an aircraft prefab whose name starts with "helicopter" gets a rotor, exhaust and beacons, and
// flies through ChopperController.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Makes the built aircraft a helicopter: light, with the lift of its rotor, and the parts its
		/// scripts look up.</summary>
		static void BuildHelicopter(GameObject root)
		{
			Transform t = root.transform;
			Rigidbody body = root.GetComponent<Rigidbody>();
			body.mass = 2500f;
			body.drag = 0.5f;
			BoxCollider hull = root.GetComponent<BoxCollider>();
			hull.size = new Vector3(2.5f, 3f, 12f);
			hull.center = new Vector3(0f, 1.5f, 0f);
			root.GetComponent<TGAircraft>().m_MaxEnginePower = body.mass * 20f;
			TGAircraftInfo info = root.GetComponent<TGAircraftInfo>();
			info.aircraftType = TGAircraftBuilder.AircraftPadrao.Helicopter;
			info.haveGear = false;
			info.haveSpoiler = false;
			info.aircraftSize = info.aircraftSizeWings = 12f;
			AircraftInfoHelicopter heliInfo = root.AddComponent<AircraftInfoHelicopter>();
			heliInfo.aircraftName = info.aircraftName;

			ChopperController chopper = root.AddComponent<ChopperController>();
			chopper.layerMaskNotCargo = ~0;
			chopper.GroundSmoke = EngineHost.Prefab(() => Obj("RotorSmoke").AddComponent<ParticleSystem>().gameObject);
			ExhaustGasses exhaust = root.AddComponent<ExhaustGasses>();
			exhaust.ExhaustGas = new[] { Obj("Exhaust", t).AddComponent<ParticleSystem>() };
			root.AddComponent<Helicopter>();
			Obj("CenterOfGravity", t).AddComponent<CenterOfGravityHelicopter>();
			Obj("CockpitRotor", t).AddComponent<TGHeliceCockpit>();

			RotorManager rotor = Obj("Rotor", t).AddComponent<RotorManager>();
			rotor.transform.localPosition = new Vector3(0f, 3f, 0f);
			rotor.mainRotorCenter = Obj("RotorCenter", rotor.transform);
			for (int i = 0; i < 2; i++)
			{
				RotorScript blade = Obj("Blade" + i, rotor.transform).AddComponent<RotorScript>();
				blade.slow = BladeRenderer("Slow", blade.transform);
				blade.fast = BladeRenderer("Fast", blade.transform);
			}
			RotorScript2 tail = Obj("TailRotor", t).AddComponent<RotorScript2>();
			tail.fast = BladeRenderer("Fast", tail.transform);

			foreach (string beacon in new[] { "BEACON_TOP", "BEACON_BOTTOM", "RED_LIGHT", "GREEN_LIGHT" })
				Obj(beacon, t).AddComponent<LightBlinkingHelicopter>().blinkingType =
					beacon.StartsWith("BEACON") ? LightBlinkingHelicopter.LightBlinkingType.Blinking : LightBlinkingHelicopter.LightBlinkingType.AlwaysOn;
		}

		/// <summary>A rotor blade's look: its main colour and its stripe, as two materials.</summary>
		static MeshRenderer BladeRenderer(string name, Transform parent)
		{
			MeshRenderer renderer = Obj(name, parent).AddComponent<MeshRenderer>();
			renderer.sharedMaterials = new[] { new Material(), new Material() };
			return renderer;
		}
	}
}
