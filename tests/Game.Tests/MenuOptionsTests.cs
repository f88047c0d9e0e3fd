/*
 * Drives the main menu's windows through their buttons and the Escape key, and checks what is
 * shown, what PlayerPrefs holds and what the engine logs. Click only reports whether something was
 * clicked and runs no frames, so tests add RunFrames where a window opens. Escape presses the key
 * and runs two frames. BUILD_PLATFORM is static, so tests set it before launching, and Dispose
 * resets it to its default so that no platform carries into the next test.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menu's options, back navigation and services (job 13).</summary>
	public class MenuOptionsTests : EngineTest
	{
		static bool Click(string path) { return EngineHost.Click(EngineHost.Find(path)); }

		static void Escape()
		{
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrames(2);
		}

		public override void Dispose()
		{
			TGBuildConfig.BUILD_PLATFORM = default(TGPlatformTarget);
			base.Dispose();
		}

		[Fact]
		public void ControlsAndQualityChosenInTheOptionsAreSavedAndReadBack()
		{
			TGBuildConfig.BUILD_PLATFORM = TGPlatformTarget.Android_GooglePlay;
			OpenMenu();
			Assert.True(Click("Canvas/Options"));
			EngineHost.RunFrames(2);
			// On this platform the gameplay-recording button is both hidden and not interactable.
			Assert.False(Shown("Canvas/WINDOW_OPTIONS/RecordGameplay"));
			Assert.False(Find<Button>("Canvas/WINDOW_OPTIONS/RecordGameplay").interactable);
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Controls"));
			EngineHost.RunFrames(2);
			Assert.Equal("100 %", Find<UIBitmapFont>("Canvas/WINDOW_CONTROLS/VerticalTilt/Value").text);
			Find<Slider>("Canvas/WINDOW_CONTROLS/HorizontalTilt/Slider").value = 0.5f;
			// The label follows the slider as soon as its value is set, with no frame run: 0.5
			// shows 50 %.
			Assert.Equal("50 %", Find<UIBitmapFont>("Canvas/WINDOW_CONTROLS/HorizontalTilt/Value").text);
			Assert.True(Click("Canvas/WINDOW_CONTROLS/Stick"));
			// Choosing the stick hides the horizontal-tilt row, and a sensitivity of 0.3 fills the
			// bar to 0.3.
			Assert.False(Shown("Canvas/WINDOW_CONTROLS/HorizontalTilt"));
			Find<Slider>("Canvas/WINDOW_CONTROLS/Sensitivity/Slider").value = 0.3f;
			Assert.Equal(0.3f, Find<Image>("Canvas/WINDOW_CONTROLS/Sensitivity/Bar").fillAmount);
			Assert.True(Click("Canvas/WINDOW_CONTROLS/Resume"));
			Assert.False(Shown("Canvas/WINDOW_CONTROLS"));
			// The choices are checked in PlayerPrefs after Resume closes the window; controls set
			// 1 is the stick value that FlyingTests sets directly.
			Assert.Equal(1, PlayerPrefs.GetInt("CONTROLS_SET"));
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("CONTROLS_HORIZONTAL_TILT"));
			Assert.Equal(0.3f, PlayerPrefs.GetFloat("CONTROLS_SENSIVITY_JOYSTICK"));

			Assert.True(Click("Canvas/WINDOW_OPTIONS/Quality"));
			EngineHost.RunFrames(2);
			Assert.False(Shown("Canvas/WINDOW_OPTIONS"));
			Assert.True(Find<Toggle>("Canvas/WINDOW_QUALITY/6_Auto").isOn);
			Assert.True(Click("Canvas/WINDOW_QUALITY/2_Medium"));
			// Choosing Medium turns Auto off and saves level 2.
			Assert.False(Find<Toggle>("Canvas/WINDOW_QUALITY/6_Auto").isOn);
			Assert.Equal(2, PlayerPrefs.GetInt("USER_QUALITY_CHOOSEN"));
			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/FlyNow"));
			EngineHost.RunFrames(3);
			// The version label at take-off ends with the chosen quality, Q2.
			Assert.EndsWith(" Q2", Find<UIBitmapFont>("Canvas/Version").text);

			// A full engine restart, with the platform set again before Launch, checks that the
			// options are read back from PlayerPrefs and applied to QualitySettings.
			EngineHost.Shutdown();
			StartEngine();
			TGBuildConfig.BUILD_PLATFORM = TGPlatformTarget.Android_GooglePlay;
			Launch();
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/Options"));
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Controls"));
			EngineHost.RunFrames(2);
			Assert.True(Shown("Canvas/WINDOW_CONTROLS/Sensitivity"));
			Assert.Equal(0.3f, Find<Slider>("Canvas/WINDOW_CONTROLS/Sensitivity/Slider").value);
			Assert.Equal(0.5f, Find<Slider>("Canvas/WINDOW_CONTROLS/HorizontalTilt/Slider").value);
			Assert.True(Click("Canvas/WINDOW_CONTROLS/Resume"));
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Quality"));
			EngineHost.RunFrames(2);
			Assert.True(Find<Toggle>("Canvas/WINDOW_QUALITY/2_Medium").isOn);
			Assert.Equal(2, QualitySettings.GetQualityLevel());
			AssertNoErrors();
		}

		[Fact]
		public void EscapeClosesTheTopWindowThenAsksToQuit()
		{
			TGBuildConfig.BUILD_PLATFORM = TGPlatformTarget.Android_GooglePlay;
			OpenMenu();
			Assert.True(Click("Canvas/Options"));
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Quality"));
			EngineHost.RunFrames(2);
			// Escape closes only the topmost window, here the quality window, which returns to the
			// options.
			Escape();
			Assert.False(Shown("Canvas/WINDOW_QUALITY"));
			Assert.True(Shown("Canvas/WINDOW_OPTIONS"));
			Assert.True(Click("Canvas/WINDOW_OPTIONS/Controls"));
			EngineHost.RunFrames(2);
			Assert.True(Click("Canvas/WINDOW_CONTROLS/Back"));
			Assert.False(Shown("Canvas/WINDOW_CONTROLS"));
			Escape();
			Assert.False(Shown("Canvas/WINDOW_OPTIONS"));
			// Escape with only the options open closes them without asking to quit.
			Assert.False(Shown("Canvas/WINDOW_QUIT"));

			Assert.True(Click("Canvas/Offers"));
			Assert.True(Click("Canvas/WINDOW_OFFERS/Close"));
			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/NewRoute"));
			EngineHost.RunFrames(5);
			Assert.False(Shown("Canvas/Families"));
			// From the route planner, Escape returns to the families. With nothing left open it
			// asks to quit, and a second Escape cancels.
			Escape();
			Assert.False(Shown("CanvasGPS(Clone)"));
			Assert.True(Shown("Canvas/Families"));
			Escape();
			Assert.True(Shown("Canvas/WINDOW_QUIT"));
			Escape();
			Assert.False(Shown("Canvas/WINDOW_QUIT"));

			// Holding Escape for ten frames opens the quit window once rather than toggling it
			// every frame.
			EngineHost.SetKey(KeyCode.Escape, true);
			EngineHost.RunFrames(10);
			EngineHost.SetKey(KeyCode.Escape, false);
			EngineHost.RunFrames(2);
			Assert.True(Shown("Canvas/WINDOW_QUIT"));
			Assert.True(Click("Canvas/WINDOW_QUIT/Yes"));
			// Yes sets the host's quit request.
			Assert.True(EngineHost.QuitRequested);
			AssertNoErrors();
		}

		[Fact]
		public void TheWeeklyReminderIsSetFromTheSecondLaunchAndTheLeaderboardButtonShowsNobodySignedIn()
		{
			OpenMenu();
			// No reminder is set on the first launch, though WEEKLY_NOTIFICATION is already 1.
			// With nobody signed in, the leaderboard has no name or avatar, and clicking it only
			// logs.
			Assert.DoesNotContain(EngineHost.Log, line => line.Contains("UnityNotificationManager.SetNotification"));
			Assert.Equal(1, PlayerPrefs.GetInt("WEEKLY_NOTIFICATION"));
			Assert.Equal(string.Empty, Find<TMP_Text>("Canvas/LeaderBoard/Name").text);
			Assert.Null(Find<RawImage>("Canvas/LeaderBoard/Avatar").texture);
			Assert.True(Click("Canvas/LeaderBoard"));
			Assert.Contains("Log: TGSocial: leaderboard not shown, nobody is signed in.", EngineHost.Log);

			Relaunch();
			// From the second launch on, the reminder is cancelled and set again.
			Assert.Contains(EngineHost.Log, line => line.Contains("UnityNotificationManager.CancelNotification"));
			Assert.Contains(EngineHost.Log, line => line.Contains("UnityNotificationManager.SetNotification"));
			AssertNoErrors();
		}

		[Fact]
		public void TheMenuShowsAnInterstitialFromTheFourthVisitAndATouchAsideHidesTheTypesBar()
		{
			OpenMenu();
			// Relaunches for visits two and three show no interstitial; the fourth visit does.
			for (int visit = 2; visit <= 3; visit++) Relaunch();
			Assert.DoesNotContain("Log: TGAds: interstitial ad shown.", EngineHost.Log);
			Relaunch();
			Assert.Contains("Log: TGAds: interstitial ad shown.", EngineHost.Log);
			EngineHost.RunFrames(5);
			Assert.True(Click("Canvas/Families/cezna172"));
			EngineHost.RunFrames(20);
			Assert.Equal(179f, Find<RectTransform>("Canvas/AirplanesTypes").anchoredPosition.y);
			Assert.True(Click("Canvas/ClearTouches"));
			EngineHost.RunFrames(20);
			// A touch on ClearTouches slides the types bar from 179 down to -225.
			Assert.Equal(-225f, Find<RectTransform>("Canvas/AirplanesTypes").anchoredPosition.y);
		}
	}
}
