// The look and sound of an aircraft: propeller or jet exhaust, lights, wheels with their suspension and touchdown
// smoke, the cockpit yoke and the pilot, an airliner's wings bending.
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Adds to a built aircraft the look and sound parts its type has: a light aircraft's propeller, a
		/// jet's exhaust, and on every type the lights, turning wheels on their suspension, smoke and the yoke; an airliner's wings bend as its stick pulls.</summary>
		static void BuildAircraftLook(GameObject root, string name, bool light)
		{
			Transform t = root.transform;
			TGAircraftCreator creator = root.GetComponent<TGAircraftCreator>();
			GameObject engine = creator.lstTurbinesVetor[0];
			if (light)
			{
				MeshRenderer blade = Obj("Helice", engine.transform).AddComponent<MeshRenderer>();
				MeshRenderer spin = Obj("Spin", engine.transform).AddComponent<MeshRenderer>();
				Obj("graph", spin.transform).AddComponent<MeshRenderer>();
				HeliceChangeFade fade = engine.AddComponent<HeliceChangeFade>();
				fade.renderHelice = blade;
				fade.renderSpin = new[] { spin };
				engine.AddComponent<TGPropBlur>().blurProp = spin.transform;
				engine.AddComponent<TGSimpleEngine>().rpm = 2400f;
				blade.gameObject.AddComponent<TGHidroProp>();
			}
			else if (!name.StartsWith("helicopter"))
				root.AddComponent<TGParticleTurbine>().emiter = Obj("TurbineParticles", creator.particleShuriken.transform).AddComponent<ParticleSystem>();

			TGMainWheels mainWheels = root.GetComponentInChildren<TGMainWheels>();
			TGNovaWheel[] wheels = mainWheels.GetComponentsInChildren<TGNovaWheel>();
			TGGearSusp[] struts = new TGGearSusp[wheels.Length];
			GameObject[] tyres = new GameObject[wheels.Length];
			for (int i = 0; i < wheels.Length; i++)
			{
				wheels[i].radius = 0.25f;
				TGSuspensionManager suspension = Obj("Suspension", wheels[i].transform).AddComponent<TGSuspensionManager>();
				suspension.novaWheel = wheels[i];
				suspension.layerMask = 1;
				struts[i] = Obj("Strut", mainWheels.transform).AddComponent<TGGearSusp>();
				struts[i].transform.position = wheels[i].transform.position;
				struts[i].wheels = new[] { wheels[i] };
				struts[i].isFrontWheel = i == 0;
				struts[i].dummieMovement = Obj("Dummie", struts[i].transform).transform;
				struts[i].gameObject.AddComponent<TGRotateWheelInc>().gearSusp = struts[i];
				tyres[i] = Obj("Tyre", struts[i].transform);
				tyres[i].AddComponent<RotatingWheels>();
			}
			mainWheels.gearSusp = struts;
			creator.lstRotatingWheelsVetor = tyres;
			root.GetComponent<TGWheelsManager>().smokeGroundPrefab = EngineHost.Prefab(() =>
			{
				GameObject smoke = Obj("GroundSmoke");
				smoke.AddComponent<ParticleSystem>();
				smoke.AddComponent<TrailRenderer>();
				smoke.AddComponent<RoadSmokeManager>().audioSource = smoke.AddComponent<AudioSource>();
				return smoke;
			});

			foreach (AudioSource callout in t.Find("Sounds").GetComponentsInChildren<AudioSource>())
				if (callout.name.StartsWith("Altitude")) callout.clip = new AudioClip { name = callout.name };
			JoystickCockpit yoke = creator.model.GetComponentInChildren<JoystickCockpit>();
			yoke.joystickType = light ? JoystickCockpit.JoystickType.STICK : JoystickCockpit.JoystickType.VOLANTE;
			yoke.joystickTurn.localPosition = new Vector3(0f, 0.5f, 0f);
			if (name.StartsWith("airbus")) root.AddComponent<WingManager>().animationName = "Wing";
			Obj("Pilot", creator.model).AddComponent<TGHidePilot>();
		}
	}
}
