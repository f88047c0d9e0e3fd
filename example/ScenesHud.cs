// The in-flight HUD prefab.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The in-flight HUD: the panels, instruments and controls the flight scripts look up.</summary>
		static GameObject BuildHud(string path)
		{
			// The HUD root is named after the last segment of the prefab path.
			GameObject root = UI(path.Substring(path.LastIndexOf('/') + 1), null);
			HUDReferenceToDisables references = root.AddComponent<HUDReferenceToDisables>();
			GameObject layout = UI("Layout", root.transform);
			layout.AddComponent<Canvas>();
			CanvasScaler scaler = layout.AddComponent<CanvasScaler>();
			// Layout scales from a 1920 by 1080 reference; the landing helper, arrow and
			// hide-panels control share this scaler.
			scaler.referenceResolution = new Vector2(1920f, 1080f);
			Transform l = layout.transform;

			TGLandingHelper landing = UI<TGLandingHelper>("LandingHelper", l);
			landing.canvasScaler = scaler;
			// Marker0 is looked up by path in AddFlightSchoolHud, which puts a checkpoint label on
			// it.
			landing.landingMarkers.Add(UI("Marker0", landing.transform).GetComponent<RectTransform>());
			landing.landingTarget = UI("Target", landing.transform).GetComponent<RectTransform>();
			landing.landingTargetToRotate = UI("Rotate", landing.landingTarget).GetComponent<RectTransform>();
			landing.landingTargetImage = landing.landingTarget.gameObject.AddComponent<Image>();
			landing.textoDistance = Tmp("Distance", landing.transform);
			landing.textoETA = Tmp("ETA", landing.transform);

			HUDMenu menu = UI<HUDMenu>("Menu", l);
			HUDPause pause = UI<HUDPause>("HUD-Pause", l);
			// The menu and the pause panel reference each other.
			menu.pauseMenu = pause;
			pause.hudMenu = menu;
			pause.controls = UI("Controls", pause.transform);
			pause.calibrateObj = UI("Calibrate", pause.transform);
			pause.hudControl = UI("HUD-Controls", pause.transform);
			BuildHudBack(l);
			// The weather panel is built on the layout and handed to the pause panel, whose
			// Weather button calls onWeatherTime.
			pause.hudWeather = BuildWeatherPanel(l, pause, UI<HUDWeatherChange>("WeatherChange", l));
			Button("Weather", pause.transform, pause.onWeatherTime);
			// The pause panel is hidden after its children are added.
			pause.gameObject.SetActive(false);

			HUDControls controls = UI<HUDControls>("Controls", l);
			Transform c = controls.transform;
			UI("Panel", c);
			pause.hudC = controls;
			controls.hudPause = pause;
			// The controls share the pause panel's HUD-Controls object instead of making their
			// own.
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
			// The facade is given back the controls it sits on.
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

			// AddFlightSchoolHud finds this panel by name and adds a Continue button under
			// AllInCaseOfFail, so the name and the component must stay.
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
			// The completed panel starts hidden; the controls hold it as HudCompletedMission.
			completed.gameObject.SetActive(false);
			controls.HudCompletedMission = completed.gameObject;

			HUDFadeOut fade = UI<HUDFadeOut>("Fade", l);
			fade.imageToFade = UI<Image>("Image", fade.transform);
			fade.label = Tmp("Label", fade.transform);
			// The fade starts hidden and is kept in the references as hudFadeOut.
			fade.gameObject.SetActive(false);
			references.hudFadeOut = fade;
			// These run last because AddFlightSchoolHud finds LandingHelper/Marker0, HUD-Pause and
			// FlightCompleted by name, and AddNavigationHud stores into the controls built above.
			BuildHudPause(menu, pause, controls);
			BuildHudInstrumentsAndCameras(l, abas);
			AddNavigationHud(l, scaler, controls);
			AddFlightSchoolHud(references, l, scaler);
			BuildHudSystems(l, references);
			return root;
		}
	}
}
