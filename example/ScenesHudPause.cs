// The in-flight HUD's pause menu (resume, quit, save, controls and calibration), the simulation rate, and the
// HUD parts a saved flight is read from and restored to (flaps, gear, spoiler).
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static void BuildHudPause(HUDReferenceToDisables references, HUDMenu menu, HUDPause pause, HUDControls controls)
		{
			Transform l = menu.transform.parent, p = pause.transform;
			menu.gameObject.AddComponent<Button>().onClick.AddListener(menu.onClick);
			Button("Resume", p, pause.onResume);
			Button("Quit", p, pause.onQuit);
			Button("Save", p, pause.onSaveGame);
			pause.controls.AddComponent<Button>().onClick.AddListener(pause.OnControls);
			pause.calibrateObj.AddComponent<Button>().onClick.AddListener(pause.onCalibrate);

			Transform panel = pause.hudControl.transform;
			Button("Back", panel, controls.onBack);
			Button("Resume", panel, controls.onResume);
			Button("Accelerometer", panel, () => controls.changeControl(true));
			Button("Joystick", panel, () => controls.changeControl(false));
			controls.sliderHorizontal.onValueChanged.AddListener(value => controls.onChangeHorizontalTilt());
			controls.sliderVertical.onValueChanged.AddListener(value => controls.onChangeVerticalTilt());
			controls.sliderSensivity.onValueChanged.AddListener(value => controls.onChangeSensivity());
			pause.hudControl.AddComponent<DeviceBackButton>();
			pause.hudControl.SetActive(false);

			HUDSimulationRate rate = UI<HUDSimulationRate>("SimulationRate", l);
			rate.texto = Tmp("Text", rate.transform);
			rate.gameObject.AddComponent<Button>().onClick.AddListener(rate.onClick);
			controls.simulationTime = rate.gameObject;

			HUDFlaps flaps = UI<HUDFlaps>("Flaps", l);
			flaps.sliderFlap = UI<Slider>("Slider", flaps.transform);
			flaps.ImgRule = UI("Rule", flaps.transform).GetComponent<RectTransform>();
			flaps.ImgRule.sizeDelta = new Vector2(20f, 300f);
			flaps.stepsFlap = new RectTransform[4];
			for (int i = 0; i < flaps.stepsFlap.Length; i++) flaps.stepsFlap[i] = UI("Step" + i, flaps.ImgRule).GetComponent<RectTransform>();
			flaps.angleText = Tmp("Angle", flaps.transform);
			flaps.sliderFlap.onValueChanged.AddListener(value => flaps.changeValue());
			references.hudFlaps = flaps;

			HUDGear gear = UI<HUDGear>("Gear", l);
			gear.gearSlider = UI<Slider>("Slider", gear.transform);
			gear.status0 = UI<Image>("Status0", gear.transform);
			gear.status1 = UI<Image>("Status1", gear.transform);
			gear.status2 = UI<Image>("Status2", gear.transform);
			references.hudGear = gear;

			HUDSpoiler spoiler = UI<HUDSpoiler>("Spoiler", l);
			spoiler.slider = UI<Slider>("Slider", spoiler.transform);
			spoiler.slider.onValueChanged.AddListener(value => spoiler.changeValue());
			references.hudSpoiler = spoiler;
		}

		/// <summary>The aircraft's front light, that the gear turns off as it closes.</summary>
		static TGLight FrontLight(Transform aircraft)
		{
			TGLight light = Obj("FrontLight", aircraft).AddComponent<TGLight>();
			light.glowTransform = Obj("Glow", light.transform).transform;
			light.projectionTransform = Obj("Projection", light.transform).transform;
			return light;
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
