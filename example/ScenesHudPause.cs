// The in-flight HUD's pause menu (resume, quit, save, controls and calibration) and the simulation rate.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// `menu` is used only to find its parent, the HUD layout that takes the simulation-rate
		/// button. The `pause` and `controls` objects read here (`controls`, `calibrateObj`,
		/// `hudControl` and the sliders) must already exist, because they are dereferenced without
		/// checks.
		/// </summary>
		static void BuildHudPause(HUDMenu menu, HUDPause pause, HUDControls controls)
		{
			Transform l = menu.transform.parent, p = pause.transform;
			Button("Resume", p, pause.onResume);
			Button("Quit", p, pause.onQuit);
			Button("Save", p, pause.onSaveGame);
			pause.controls.AddComponent<Button>().onClick.AddListener(pause.OnControls);
			pause.calibrateObj.AddComponent<Button>().onClick.AddListener(pause.onCalibrate);

			Transform panel = pause.hudControl.transform;
			Button("Back", panel, controls.onBack);
			Button("Resume", panel, controls.onResume);
			// `changeControl` receives `true` for the accelerometer and `false` for the joystick.
			Button("Accelerometer", panel, () => controls.changeControl(true));
			Button("Joystick", panel, () => controls.changeControl(false));
			// The slider's new value is dropped; each handler is called without an argument.
			controls.sliderHorizontal.onValueChanged.AddListener(value => controls.onChangeHorizontalTilt());
			controls.sliderVertical.onValueChanged.AddListener(value => controls.onChangeVerticalTilt());
			controls.sliderSensivity.onValueChanged.AddListener(value => controls.onChangeSensivity());
			pause.hudControl.AddComponent<DeviceBackButton>();
			// The controls panel is fully wired first and then starts out hidden.
			pause.hudControl.SetActive(false);

			HUDSimulationRate rate = UI<HUDSimulationRate>("SimulationRate", l);
			rate.texto = Tmp("Text", rate.transform);
			rate.gameObject.AddComponent<Button>().onClick.AddListener(rate.onClick);
			// `controls.simulationTime` holds the rate button's GameObject.
			controls.simulationTime = rate.gameObject;
		}

		/// <summary>The camera a saved flight's screenshot is taken through.</summary>
		static GameObject BuildCameraForScreenshot()
		{
			GameObject camera = Obj("CameraForScreenshot");
			camera.AddComponent<Camera>();
			return camera;
		}
	}
}
