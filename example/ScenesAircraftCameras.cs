// The aircraft prefabs: the cameras, in the order of TGAircraftFacade.Cameras, and the cockpit's stick.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The views CameraManager steps through, each at its place on the aircraft; the main camera
		/// with its far-terrain camera; the stick in the cockpit.</summary>
		static void BuildAircraftCameras(CameraManager cameraManager, GameObject cameras, Transform root, Transform model, Vector3 size, float aircraftSize)
		{
			Transform c = cameras.transform;
			GameObject clear = View("CamClear", c, new Vector3(0f, size.y * 0.8f, size.z * 0.4f));
			clear.AddComponent<MouseLook>();
			clear.AddComponent<CameraClear>();
			GameObject cockpit = View("CamCockpit", c, new Vector3(0f, size.y * 0.8f, size.z * 0.4f));
			cockpit.AddComponent<MouseLook>();
			cameraManager.cameraCockpit = cockpit.AddComponent<CameraCockpit>();
			GameObject orbit = View("CamOrbit", c, Vector3.zero);
			orbit.AddComponent<PinchZoom2>();
			TGMouseOrbit mouseOrbit = orbit.AddComponent<TGMouseOrbit>();
			mouseOrbit.target = root.Find("CenterOfMass");
			mouseOrbit.distance = size.z;
			orbit.AddComponent<CameraOrbit>();
			GameObject rudder = View("CamRudder", c, new Vector3(0f, size.y * 1.5f, -size.z * 0.6f));
			rudder.AddComponent<CameraRudder>();
			GameObject gear = View("CamGear", c, new Vector3(0f, 0.3f, size.z * 0.2f));
			gear.AddComponent<CameraGear>();
			GameObject flyBy = View("CamFlyBy", c, Vector3.zero);
			flyBy.AddComponent<CameraFlyBy>().aircraftSize = aircraftSize;
			GameObject turbine = View("CamTurbine", c, new Vector3(size.x * 0.8f, size.y * 0.5f, -size.z * 0.1f));
			turbine.AddComponent<CameraTurbine>();
			GameObject wing = View("CamWing", c, new Vector3(size.x * 0.6f, size.y * 0.9f, -size.z * 0.05f));
			wing.AddComponent<CameraWing>();
			GameObject tower = View("CamTower", c, Vector3.zero);
			tower.AddComponent<TGSmoothLookAt>().target = root;
			tower.AddComponent<CameraTower>();
			cameraManager.order = new[] { clear, cockpit, orbit, rudder, gear, flyBy, turbine, wing, tower };

			Transform stick = Obj("Stick", model).transform;
			JoystickCockpit joystick = stick.gameObject.AddComponent<JoystickCockpit>();
			joystick.joystickBase = Obj("Base", stick).transform;
			joystick.joystickTurn = Obj("Turn", stick).transform;
		}

		static GameObject View(string name, Transform parent, Vector3 at)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = at;
			return go;
		}

		/// <summary>The far-terrain camera under the main camera, copying its field of view (the tower view
		/// widens its reach), and the sky's finder.</summary>
		static void BuildMainCameraParts(Camera main)
		{
			GameObject far = Obj("Main Camera (3)", main.transform);
			far.AddComponent<Camera>();
			far.AddComponent<CameraCopyFromParent>().percent = 0.5f;
			main.gameObject.AddComponent<CameraFindSkydome>();
		}
	}
}
