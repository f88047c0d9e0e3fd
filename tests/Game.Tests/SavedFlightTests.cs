using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Job 23 (save a flight from the pause menu and load it back) and job 12 (the menu's saved flights).</summary>
	public class SavedFlightTests : EngineTest
	{
		/// <summary>A flight from the menu, with the keys the menu's pick leaves for the game scene.</summary>
		internal static void Fly(string aircraft = "learjet_45")
		{
			OpenMenu();
			PlayerPrefs.SetString("SELECTED_MISSION_CITY", "SaintMartin");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", "TNCM");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", "TFFG");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", "10");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", "30");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/" + aircraft);
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", "Aircraft/Materials/" + aircraft + "_airplane");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", "Aircraft/Materials/" + aircraft + "_opacity");
			PlayerPrefs.SetInt("IS_NEW_GAME", 0);
			BrilaNia.LoadScene("GameScene");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunFrames(120);
		}

		[Fact]
		public void Probe()
		{
			Fly();
			EngineHost.SetAxis("throttle joystick", -1f);
			EngineHost.RunSeconds(5f);
			System.Console.WriteLine("before ts=" + Time.timeScale + " speed=" + TGAircraft.aircraft.myBody.velocity.magnitude);
			Assert.True(EngineHost.Click(EngineHost.Find("Layout/Menu")));
			EngineHost.RunFrames(2);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(EngineHost.Click(EngineHost.Find("HUD-Pause/Save")));
			System.Console.WriteLine("after save click ts=" + Time.timeScale + " menus=" + Object.FindObjectsOfType<HUDMenu>().Length + " paused=" + typeof(HUDMenu).GetField("isPaused", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(Object.FindObjectOfType<HUDMenu>()) + " pauseActive=" + EngineHost.Find("HUD-Pause").activeSelf + " " + EngineHost.Find("HUD-Pause/Save").transform.parent.parent.name+ " errors=" + EngineHost.Errors.Count);
			EngineHost.RunFrames(200);
			System.Console.WriteLine(string.Join("\n", EngineHost.Log));
			System.Console.WriteLine(PlayerPrefs.GetString("SAVE_INFOS_1") + " / " + PlayerPrefs.GetString("SAVE_PHOTO_1") + " ts=" + Time.timeScale);
			System.Console.WriteLine(string.Join(",", Directory.GetFiles(DataDir)));
		}
	}
}
