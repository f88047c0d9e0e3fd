// The menu scene, its options and back navigation: the options window (rate, feedback, more games, restore, quality, weather,
// controls), the quit question, the leaderboard button, the click sounds, and the stack of windows Escape closes.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the options, quality, controls and quit windows and the leaderboard, click sound
		/// and clear-touch parts, and wires them onto back. It must run after the HUD-Weather panel
		/// and WINDOW_BUY_FUEL exist under c, because both are looked up by path below, and a
		/// missing child makes Find return null and the .gameObject access throw.
		/// </summary>
		static void BuildMenuOptions(Transform c, ButtonBackScript back)
		{
			// Passing back gives the window a DeviceBackButton, and its Close button calls
			// back.CloseClick instead of only hiding the window.
			ConfigManager config = Window("WINDOW_OPTIONS", c, null, back).AddComponent<ConfigManager>();
			back.windowOptions = config.gameObject;
			config.btnBack = back;
			Button("RateUs", config.transform, config.RateUs);
			Button("FeedBack", config.transform, config.FeedBack);
			Button("MoreGames", config.transform, config.MoreGames);
			Button("Restore", config.transform, config.RestorePurchases);
			Button("Quality", config.transform, config.OpenQuality);
			// The weather panel is found, not built, so BuildWeatherPanel must already have put
			// HUD-Weather under c.
			config.hudWeather = c.Find("HUD-Weather").gameObject;
			Button("Weather", config.transform, config.onWeatherClick);
			// The button gets no click handler here; the record component added to it supplies the
			// behaviour and is told to disable the button where recording is unsupported.
			TGRecGamePlayButton rec = Button("RecordGameplay", config.transform, null).gameObject.AddComponent<TGRecGamePlayButton>();
			rec.ifRecodingNotSupported = TGRecGamePlayButton.ButtonStyle.DISABLE_BUTTON;
			config.recordGamePlayButton = rec.gameObject;

			QualityManager quality = Window("WINDOW_QUALITY", c, null, back).AddComponent<QualityManager>();
			config.QualityScreen = quality.gameObject;
			ToggleGroup qualityGroup = quality.gameObject.AddComponent<ToggleGroup>();
			// A level's array index is the number passed to TogglePressed, so "6_Auto" is level 6,
			// and the order of this array must match those numbers.
			string[] levels = { "0_VeryLow", "1_Low", "2_Medium", "3_High", "4_VeryHigh", "5_Ultra", "6_Auto" };
			quality.toggles = new Toggle[levels.Length];
			for (int i = 0; i < levels.Length; i++)
			{
				// This copies the loop variable, because a for-loop variable is shared by every
				// lambda, which would otherwise all see 7 after the loop.
				int level = i;
				Toggle toggle = quality.toggles[i] = UI<Toggle>(levels[i], quality.transform);
				toggle.group = qualityGroup;
				// The ToggleGroup turns the old toggle off, firing this with on false, so only the
				// toggle being switched on reports; for example, clicking "3_High" calls
				// TogglePressed(3) once.
				toggle.onValueChanged.AddListener(on => { if (on) quality.TogglePressed(level); });
			}
			quality.gameObject.SetActive(false);

			// The controls window is built first so the Controls button's lambda below can open
			// its panel.
			MenuControls controls = BuildMenuControls(c, back);
			config.controlsButton = Button("Controls", config.transform, () => controls.painelControl.SetActive(true)).gameObject;
			// The options window is hidden only after all its buttons are added; the Options
			// button shows it again.
			config.gameObject.SetActive(false);
			Button options = Button("Options", c, () => config.gameObject.SetActive(true));
			// The Options button runs two listeners in order: it opens the window, then plays the
			// drawer sound.
			options.onClick.AddListener(options.gameObject.AddComponent<MenuSoundClick>().playSoundGaveta);

			// Without back, this window's Close only deactivates it and it stays off the back
			// stack.
			back.QuitGameDialog = Window("WINDOW_QUIT", c, null);
			back.QuitGameDialog.transform.Find("Close").gameObject.AddComponent<TGButtonCloseInvoke>();
			Button("Yes", back.QuitGameDialog.transform, back.Leavegame);
			back.QuitGameDialog.SetActive(false);

			MenuLeaderBoardButton leaderBoard = UI<MenuLeaderBoardButton>("LeaderBoard", c);
			leaderBoard.gameObject.AddComponent<Button>().onClick.AddListener(leaderBoard.ShowLeaderBoard);
			leaderBoard.PlayerAvatar = UI<RawImage>("Avatar", leaderBoard.transform);
			leaderBoard.PlayerName = Tmp("Name", leaderBoard.transform);

			GameObject clickSound = Obj("ClickSound");
			HUDClickSound sound = clickSound.AddComponent<HUDClickSound>();
			sound.audioSourceClick = clickSound.AddComponent<AudioSource>();
			sound.audioSourceGaveta = clickSound.AddComponent<AudioSource>();
			clickSound.AddComponent<GameObjectDontDestroyOnLoad>().audioSource = sound.audioSourceClick;

			c.Find("WINDOW_BUY_FUEL/WatchVideo").gameObject.AddComponent<HideVideoOnTutorial>();
			// The clear-touch button is set up only when the airplane-types scroll has its
			// manager; otherwise clearTouches gets no component or listener.
			AirplanesTypesScrollManager types = back.scrollAirplanesTypes.GetComponent<AirplanesTypesScrollManager>();
			if (types != null)
			{
				MenuClearTouch clear = back.clearTouches.AddComponent<MenuClearTouch>();
				clear.airplanesScrollManager = types;
				clear.missionsScrollManager = back.standardMissionsScroll.GetComponent<FlightMissionScrollManager>();
				back.clearTouches.AddComponent<Button>().onClick.AddListener(clear.ClearTouches);
			}
		}

		/// <summary>The controls panel: tilt or on-screen stick, the tilt and sensitivity sliders with their bars and labels.</summary>
		static MenuControls BuildMenuControls(Transform c, ButtonBackScript back)
		{
			MenuControls controls = Window("WINDOW_CONTROLS", c, null, back).AddComponent<MenuControls>();
			Transform t = controls.transform;
			// The panel is the window itself, so the Controls button opens the whole controls
			// window.
			controls.painelControl = controls.gameObject;
			controls.accNormal = UI<Image>("TiltNormal", t);
			controls.accSelected = UI<Image>("TiltSelected", t);
			controls.joystickNormal = UI<Image>("StickNormal", t);
			controls.joystickSelected = UI<Image>("StickSelected", t);
			// true selects tilt and false the on-screen stick.
			Button("Tilt", t, () => controls.changeControl(true));
			Button("Stick", t, () => controls.changeControl(false));
			Button("Resume", t, controls.onResume);
			Button("Back", t, controls.onBack);
			controls.horizontalTilt = UI("HorizontalTilt", t);
			controls.sliderHorizontal = ControlSlider(controls.horizontalTilt.transform, out controls.barHorizontal, out controls.lblHorizontal, controls.onChangeHorizontalTilt);
			controls.verticalTilt = UI("VerticalTilt", t);
			controls.sliderVertical = ControlSlider(controls.verticalTilt.transform, out controls.barVertical, out controls.lblVertical, controls.onChangeVerticalTilt);
			controls.sensivity = UI("Sensitivity", t);
			controls.sliderSensivity = ControlSlider(controls.sensivity.transform, out controls.barSensivity, out controls.lblSensivity, controls.onChangeSensivity);
			controls.gameObject.SetActive(false);
			return controls;
		}

		/// <summary>
		/// The bar and label are siblings of the slider under parent, not children of it.
		/// </summary>
		static Slider ControlSlider(Transform parent, out Image bar, out UIBitmapFont label, Action onChange)
		{
			Slider slider = UI<Slider>("Slider", parent);
			// The slider's float is dropped, so onChange takes no argument.
			slider.onValueChanged.AddListener(value => onChange());
			bar = UI<Image>("Bar", parent);
			// A Filled image draws only the part given by its fillAmount.
			bar.type = Image.Type.Filled;
			label = UI<UIBitmapFont>("Value", parent);
			return slider;
		}
	}
}
