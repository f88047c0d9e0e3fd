// The in-flight HUD prefab: the autopilot panel, the instruments and the camera buttons.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The HUD's autopilot panel, instruments and camera buttons, under its layout.</summary>
		static void BuildHudInstrumentsAndCameras(Transform l, HUDAbasController abas)
		{
			// The autopilot panel and the instruments are built first, under the same layout `l`
			// that the camera buttons go into below.
			BuildHudAutoPilot(l);
			BuildHudInstruments(l);

			HUDCamera hudCamera = UI<HUDCamera>("Cameras", l);
			// There are nine camera sets, kept in `abas.hudCam` in the order of their index.
			abas.hudCam = new HUDCameraSet[9];
			for (int i = 0; i < abas.hudCam.Length; i++)
			{
				// Index `i` becomes the `TGAircraftFacade.Cameras` value numbered `i`; for
				// example, i = 0 gives the enum's value 0, and that value's `ToString()` names the
				// set's object.
				TGAircraftFacade.Cameras cam = (TGAircraftFacade.Cameras)i;
				HUDCameraSet set = UI<HUDCameraSet>(cam.ToString(), hudCamera.transform);
				set.cam = cam;
				// Every set refers back to the one shared `HUDCamera` container it sits under.
				set.hudCameras = hudCamera;
				set.normal = UI<Image>("Normal", set.transform);
				set.clicked = UI<Image>("Clicked", set.transform);
				// The `Normal` and `Clicked` images are assigned before the Button is added, and a
				// click calls this set's own `onClick`.
				set.gameObject.AddComponent<Button>().onClick.AddListener(set.onClick);
				abas.hudCam[i] = set;
			}
		}

		/// <summary>The autopilot: its button that lights the panel's background, the on/off switch and the four steppers
		/// (pressed and held: a step, then a step every few frames until released).</summary>
		static void BuildHudAutoPilot(Transform l)
		{
			// The panel is a plain object under `l` that holds the on/off switch, the four
			// steppers and the background image.
			GameObject panel = UI("AutoPilot", l);
			HUDAutoPilotOnOff onOff = UI<HUDAutoPilotOnOff>("OnOff", panel.transform);
			onOff.buttonOn = UI<Image>("On", onOff.transform);
			onOff.buttonOff = UI<Image>("Off", onOff.transform);
			onOff.gameObject.AddComponent<Button>().onClick.AddListener(onOff.onClick);
			// The configuration component lives on the switch's own GameObject, and the switch
			// keeps a reference to it.
			HUDAutoPilotConfiguration configuration = onOff.gameObject.AddComponent<HUDAutoPilotConfiguration>();
			onOff.autoPilotConfig = configuration;
			// Each stepper gets its own `Value` text and its `Plus` and `Minus` children.
			configuration.speed = Stepper("Speed", panel.transform);
			configuration.altitude = Stepper("Altitude", panel.transform);
			configuration.heading = Stepper("Heading", panel.transform);
			configuration.verticalSpeed = Stepper("VerticalSpeed", panel.transform);

			// The autopilot button is made under `l`, not under the panel. The `background` it
			// holds is the panel's `Background` image object.
			HUDAutoPilot button = UI<HUDAutoPilot>("AutoPilotButton", l);
			button.background = UI<Image>("Background", panel.transform).gameObject;
			ToggleImages(button);
		}

		/// <summary>
		/// Creates a stepper named `name` under `parent`, with a TMP value text and two
		/// hold-to-repeat children. `Plus` is wired with `true` and `Minus` with `false`.
		/// </summary>
		static HUDAutoPilotButtom Stepper(string name, Transform parent)
		{
			HUDAutoPilotButtom stepper = UI<HUDAutoPilotButtom>(name, parent);
			stepper.textValue = Tmp("Value", stepper.transform);
			Hold(UI("Plus", stepper.transform), stepper, true);
			Hold(UI("Minus", stepper.transform), stepper, false);
			return stepper;
		}

		static void Hold(GameObject go, HUDAutoPilotButtom stepper, bool plus)
		{
			// The Image gives the pointer a graphic to hit, so the EventTrigger on this object
			// receives presses.
			go.AddComponent<Image>();
			EventTrigger trigger = go.AddComponent<EventTrigger>();
			EventTrigger.Entry press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
			// A press calls `plusStarted` or `minusStarted`, depending on `plus`. Both children
			// call `buttonRelease` on release, so the same call ends a hold on either side. The
			// event data is ignored.
			if (plus) press.callback.AddListener(data => stepper.plusStarted());
			else press.callback.AddListener(data => stepper.minusStarted());
			EventTrigger.Entry release = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
			release.callback.AddListener(data => stepper.buttonRelease());
			// Both entries go into the one EventTrigger added just above.
			trigger.triggers.Add(press);
			trigger.triggers.Add(release);
		}

		/// <summary>
		/// Gives any `HUDButtonToggle` its `Normal` and `Clicked` images and a Button that calls
		/// its `onClick`. It is used for the autopilot button and the FPS button.
		/// </summary>
		static void ToggleImages(HUDButtonToggle toggle)
		{
			toggle.normal = UI<Image>("Normal", toggle.transform);
			toggle.clicked = UI<Image>("Clicked", toggle.transform);
			toggle.gameObject.AddComponent<Button>().onClick.AddListener(toggle.onClick);
		}

		/// <summary>
		/// Creates a `T` component named `name` with a `UIBitmapFont` child called `Text`. The text
		/// is handed back through `out` and the component is returned.
		/// </summary>
		static T Bitmap<T>(string name, Transform parent, out UIBitmapFont text) where T : Component
		{
			T component = UI<T>(name, parent);
			text = UI<UIBitmapFont>("Text", component.transform);
			return component;
		}

		/// <summary>The instruments: speed and altitude tapes, compasses, vertical speed, angle of attack, bank,
		/// horizon guides, the clock and the frame-rate readout with its button.</summary>
		static void BuildHudInstruments(Transform l)
		{
			// The instrument components go under this `Instruments` panel. The FPS readout and its
			// button, further down, go directly under `l` instead.
			Transform panel = UI("Instruments", l).transform;

			BOEINGAltSpeed tapes = UI<BOEINGAltSpeed>("AltSpeed", panel);
			Transform t = tapes.transform;
			tapes.speed = UI<UIBitmapFont>("Speed", t);
			tapes.altimeter = UI<UIBitmapFont>("Altitude", t);
			// The four arrays of five are filled in one loop, so index `i` of a mark and index `i`
			// of its label belong to the same tick.
			tapes.labelSpeedTraco = new RectTransform[5];
			tapes.labelSpeed = new UIBitmapFont[5];
			tapes.labelAltitudeTraco = new RectTransform[5];
			tapes.labelAltitude = new UIBitmapFont[5];
			for (int i = 0; i < 5; i++)
			{
				// `Bitmap` returns the tick's Image, whose RectTransform is kept. The tick's
				// `Text` child goes into `labelSpeed[i]` through `out`.
				tapes.labelSpeedTraco[i] = Bitmap<Image>("SpeedMark" + i, t, out tapes.labelSpeed[i]).GetComponent<RectTransform>();
				// The y position is (i - 2) × 119.7, which puts the five ticks at −239.4, −119.7,
				// 0, 119.7 and 239.4. Index 2 is the centre.
				tapes.labelSpeedTraco[i].anchoredPosition = new Vector2(0f, (i - 2) * 119.7f);
				tapes.labelAltitudeTraco[i] = Bitmap<Image>("AltitudeMark" + i, t, out tapes.labelAltitude[i]).GetComponent<RectTransform>();
				tapes.labelAltitudeTraco[i].anchoredPosition = new Vector2(0f, (i - 2) * 119.7f);
			}
			tapes.imageInclinometer = UI<Image>("Inclinometer", t).GetComponent<RectTransform>();
			tapes.imageInclinometer.sizeDelta = new Vector2(400f, 400f);
			tapes.altitudeLessZero = UI<Image>("AltitudeLessZero", t).GetComponent<RectTransform>();
			// A Filled image draws by its `fillAmount`, so the below-zero altitude bar can be
			// shown partly.
			tapes.altitudeLessZero.GetComponent<Image>().type = Image.Type.Filled;
			// `UI` called without a type returns a GameObject, and its RectTransform is looked up
			// here.
			tapes.tendencyAltimeter = UI("AltitudeTrend", t).GetComponent<RectTransform>();
			tapes.tendencyAltimeter.sizeDelta = new Vector2(10f, 200f);
			tapes.tendencySpeedometer = UI("SpeedTrend", t).GetComponent<RectTransform>();
			tapes.tendencySpeedometer.sizeDelta = new Vector2(10f, 200f);
			tapes.tendencyCompassLeft = UI<Image>("HeadingTrendLeft", t);
			tapes.tendencyCompassRight = UI<Image>("HeadingTrendRight", t);
			// A chained assignment makes both heading-trend images Filled.
			tapes.tendencyCompassLeft.type = tapes.tendencyCompassRight.type = Image.Type.Filled;

			CSACompass compass = UI<CSACompass>("Compass", panel);
			compass.compass = UI("Rose", compass.transform).GetComponent<RectTransform>();
			compass.txtCompass = UI<UIBitmapFont>("Text", compass.transform);
			// The bitmap font is added to the `VerticalSpeed` object itself, not to a child, and
			// no field here keeps a reference to it.
			UI<CSAVertical>("VerticalSpeed", panel).gameObject.AddComponent<UIBitmapFont>();

			INDICATOR_AngleAttack angle = UI<INDICATOR_AngleAttack>("AngleOfAttack", panel);
			angle.imgNeedle = UI("Needle", angle.transform).GetComponent<RectTransform>();
			angle.txtVerticalSpeed = UI<UIBitmapFont>("Text", angle.transform);

			INDICATOR_SimpleCompass simple = UI<INDICATOR_SimpleCompass>("SimpleCompass", panel);
			// Receives the `Text` labels of marks 0–2; they are not stored.
			UIBitmapFont unused;
			RectTransform[] marks = new RectTransform[6];
			for (int i = 0; i < 6; i++)
			{
				// For i < 3 the entry is a tick `Mark0`–`Mark2` with a text child; for i ≥ 3 it is
				// a plain image `Middle0`–`Middle2`.
				marks[i] = i < 3 ? Bitmap<Image>("Mark" + i, simple.transform, out unused).GetComponent<RectTransform>() : UI<Image>("Middle" + (i - 3), simple.transform).GetComponent<RectTransform>();
				// x = (i % 3 − 1) × 100, which gives −100, 0 and 100 for i = 0, 1, 2 and the same
				// three values again for i = 3, 4, 5. Each middle image therefore shares its x
				// with the matching mark.
				marks[i].anchoredPosition = new Vector2((i % 3 - 1) * 100f, 0f);
			}
			// `marks[0..2]` become the three compass ticks and `marks[3..5]` their `_middle`
			// images, in the same order.
			simple.simpleCompass0 = marks[0];
			simple.simpleCompass1 = marks[1];
			simple.simpleCompass2 = marks[2];
			simple.simpleCompass0_middle = marks[3];
			simple.simpleCompass1_middle = marks[4];
			simple.simpleCompass2_middle = marks[5];

			HUDBankIndicator bank = UI<HUDBankIndicator>("Bank", panel);
			bank.bankImage = UI<Image>("Scale", bank.transform).GetComponent<RectTransform>();
			bank.bankSquare = UI<Image>("Square", bank.transform).GetComponent<RectTransform>();

			IndicatorHorizonte horizon = UI<IndicatorHorizonte>("Horizon", panel);
			horizon.imgs = new Image[5];
			for (int i = 0; i < horizon.imgs.Length; i++)
			{
				horizon.imgs[i] = UI<Image>("Guide" + i, horizon.transform);
				// The guides go up in steps of 216, starting at 108: y = 108, 324, 540, 756 and
				// 972.
				horizon.imgs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 108f + i * 216f);
			}

			HUDClock clock = UI<HUDClock>("Clock", panel);
			clock.textoClock = Tmp("Text", clock.transform);

			GameObject fps = UI("FPS", l);
			// The FPS display writes to a legacy `UnityEngine.UI.Text` child, unlike the clock,
			// which uses a TMP text.
			fps.AddComponent<FPSDisplay>().uiText = UI<Text>("Text", fps.transform);
			HUDFPS fpsButton = UI<HUDFPS>("FPSButton", l);
			// The FPS button holds the FPS object, which is a sibling of the button under `l`.
			fpsButton.hudFPs = fps;
			ToggleImages(fpsButton);
		}
	}
}
