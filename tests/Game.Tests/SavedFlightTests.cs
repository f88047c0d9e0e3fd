/*
 * Saves a flight from the pause menu, loads it back, and lists and deletes saves in the menu. Fly
 * skips the mission list by writing the SELECTED_MISSION_* keys and loading GameScene directly;
 * PauseTests reuses it. A save writes SAVE_INDICE, SAVE_PHOTO_n and SAVE_INFOS_n to PlayerPrefs
 * and a PNG to DataDir. Relaunch starts the menu again with those prefs and files kept, which is
 * what the load and list tests rely on.
 */
using System.IO;
using System.Linq;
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
		internal static void Fly()
		{
			OpenMenu();
			PlayerPrefs.SetString("SELECTED_MISSION_CITY", "SaintMartin");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", "TNCM");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", "TFFG");
			PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", "10");
			PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", "30");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", "Aircraft/learjet_45");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", "Aircraft/Materials/learjet_45_airplane");
			PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", "Aircraft/Materials/learjet_45_opacity");
			// 0 starts the picked route; the menu's Load button sets 1 instead.
			PlayerPrefs.SetInt("IS_NEW_GAME", 0);
			BrilaNia.LoadScene("GameScene");
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunFrames(120);
		}

		static void Click(string path)
		{
			Assert.True(EngineHost.Click(EngineHost.Find(path)), "nothing to click at " + path);
			EngineHost.Frame();
		}

		/// <summary>
		/// The button is held for one frame, then released and given 40 frames to take effect.
		/// </summary>
		static void PressButton(string name)
		{
			EngineHost.SetButton(name, true);
			EngineHost.Frame();
			EngineHost.SetButton(name, false);
			EngineHost.RunFrames(40);
		}

		/// <summary>Pause, save, and the frames the save takes (a second, then its screenshot).</summary>
		static void SaveFromThePauseMenu()
		{
			Click("Layout/Menu");
			Click("HUD-Pause/Save");
			EngineHost.RunSeconds(2.5f);
		}

		static Vector3 AircraftWorldPosition()
		{
			// This gives world coordinates, the frame the save records.
			return TGAircraft.aircraftTransform.position + TGGameManager.Instance.worldOffset;
		}

		[Fact]
		public void AFlightSavedFromThePauseMenuLoadsBackInItsPlaceAndStateAfterAnotherPick()
		{
			Fly();
			EngineHost.SetAxis("throttle joystick", -1f);
			// Flaps at 0.4 load back as 15°, the gear press leaves it up, and the camera press
			// leaves the cockpit view; all three are checked after the load.
			Find<Slider>("Layout/Flaps").value = 0.4f;
			PressButton("Gear");
			PressButton("Camera");
			EngineHost.RunSeconds(4f);
			TOD_Sky sky = Object.FindObjectOfType<TOD_Sky>();
			sky.Cycle.Month = 12;
			SaveFromThePauseMenu();
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, PlayerPrefs.GetInt("SAVE_INDICE"));
			string photo = PlayerPrefs.GetString("SAVE_PHOTO_1");
			Assert.StartsWith("SaintMartin@", photo);
			Assert.EndsWith("@learjet_45", photo);
			Assert.True(new FileInfo(Path.Combine(DataDir, photo + ".png")).Length > 0);
			// The record is split on '|', and fields within it on '@'. Field 0 holds the route and
			// aircraft, 1 the position, 2 the rotation and 3 the velocity. Fields 4 to 7 are
			// compared as stored, and field 5 reads "0" again at the end once the gear is down.
			string[] record = PlayerPrefs.GetString("SAVE_INFOS_1").Split('|');
			Assert.StartsWith("SaintMartin@TNCM@TFFG@10@30@Aircraft/learjet_45@", record[0]);
			Assert.Equal(new[] { "3", "1", "0", "10" }, record.Skip(4).Take(4));
			string[] position = record[1].Split('@');
			// The position is stored as integers and the save runs for about 2.5 seconds, so only
			// a 150 m match is required here.
			Assert.True(Vector3.Distance(AircraftWorldPosition(), new Vector3(int.Parse(position[0]), int.Parse(position[1]), int.Parse(position[2]))) < 150f);
			int hour = (int)sky.Cycle.Hour;
			EngineHost.Shutdown();
			AssertNoErrors();

			// Another launch: the player picks a Las Vegas flight with a waypoint, then loads the save instead.
			Relaunch();
			PlayerPrefs.SetInt("MISSION_UNLOCKED_cezna172_3", 1);
			Click("Canvas/Families/cezna172");
			EngineHost.RunFrames(10);
			Click("Canvas/Missions/Content/mission_cezna172_3");
			Assert.Equal("LasVegas", PlayerPrefs.GetString("SELECTED_MISSION_CITY"));
			Click("Canvas/SavedFlightsButton");
			Click("Canvas/SavedFlights/Load");
			Assert.Equal(1, PlayerPrefs.GetInt("IS_NEW_GAME"));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 1200);
			EngineHost.RunSeconds(1.5f);

			Assert.Equal("saintmartin", TGGameManager.cityName);
			Assert.Empty(TGGameManager.Instance.waypointsToPass);
			// After loading, the position matches the stored integers to within 1 m.
			Assert.True(Vector3.Distance(new Vector3(int.Parse(position[0]), int.Parse(position[1]), int.Parse(position[2])), AircraftWorldPosition()) < 1f);
			string[] rotation = record[2].Split('@');
			// rotation[1] is compared with the yaw to one decimal.
			Assert.Equal(int.Parse(rotation[1]), TGAircraft.aircraftTransform.eulerAngles.y, 1);
			EngineHost.RunSeconds(1f);
			string[] velocity = record[3].Split('@');
			// After a second of flight the speed is at least the stored speed minus 5, which shows
			// the velocity was restored and not zeroed.
			Assert.True(TGAircraft.aircraft.myBody.velocity.magnitude > int.Parse(velocity[0]) - 5f);
			Assert.Equal(15f, TGAircraft.aircraft.flapManager.getFlapAngle());
			Assert.Equal(GearManager.GEAR_UP, TGAircraft.aircraft.gearManager.GEAR_STATE);
			Assert.Equal(1f, Find<Slider>("Layout/Throttle").value);
			Assert.Equal(1f, TGAircraftFacade.throttle);
			Assert.Equal(TGAircraftFacade.Cameras.cockpit, TGAircraftFacade.cameraSelected);
			sky = Object.FindObjectOfType<TOD_Sky>();
			Assert.Equal(12, sky.Cycle.Month);
			Assert.Equal(hour, (int)sky.Cycle.Hour);
			AssertNoErrors();

			// The gear comes back down once lowered, and a save with it down loads with it down.
			PressButton("Gear");
			// Lowering the gear takes time, so twelve seconds pass before its state is read and
			// the flight saved again.
			EngineHost.RunSeconds(12f);
			Assert.Equal(GearManager.GEAR_DOWN, TGAircraft.aircraft.gearManager.GEAR_STATE);
			SaveFromThePauseMenu();
			Assert.Equal("0", PlayerPrefs.GetString("SAVE_INFOS_2").Split('|')[5]);
		}

		/// <summary>
		/// With no saves, the list stays hidden and a message shows. Two saves then appear newest
		/// first with the newest selected, and deleting the other clears its keys and its PNG only.
		/// </summary>
		[Fact]
		public void TheMenuListsTheSavesWithTheirPictureAndDeletesTheSelectedOne()
		{
			OpenMenu();
			Click("Canvas/SavedFlightsButton");
			Assert.False(EngineHost.Find("Canvas/SavedFlights").activeSelf);
			Assert.Equal("Nothing to load", Find<TMPro.TMP_Text>("Canvas/SaveGameMessage/Label").text);

			Fly();
			SaveFromThePauseMenu();
			EngineHost.RunSeconds(1f);
			SaveFromThePauseMenu();
			string first = PlayerPrefs.GetString("SAVE_PHOTO_1"), second = PlayerPrefs.GetString("SAVE_PHOTO_2");
			Relaunch();
			Click("Canvas/SavedFlightsButton");
			ItemSaved[] rows = EngineHost.Find("Canvas/SavedFlights/Content").GetComponentsInChildren<ItemSaved>();
			// Rows run newest first, so id 2 is on top and selected by default.
			Assert.Equal(new[] { 2, 1 }, rows.Select(r => r.saveID));
			Assert.Equal("SaintMartin", rows[1].title.text);
			Assert.Equal("learjet_45", rows[1].plane.text);
			Assert.Matches(@"^\d+:\d+:\d+ (AM|PM) \d+/\d+/\d{4}$", rows[1].hour.text);
			Assert.True(rows[0].isSelected);
			Assert.True(EngineHost.Find("Canvas/SavedFlights/LastSaved").activeSelf);
			// The preview texture is the saved screenshot, so its width is the screen width.
			Assert.Equal(Screen.width, Find<RawImage>("Canvas/SavedFlights/Picture").texture.width);

			Assert.True(EngineHost.Click(rows[1].gameObject));
			Assert.True(rows[1].isSelected);
			Assert.False(rows[0].isSelected);
			Click("Canvas/SavedFlights/Delete");
			Click("Canvas/SavedFlights/AreYouSure/Yes");
			// The deleted save's keys are set to empty strings, and only its picture file is
			// removed.
			Assert.Equal(string.Empty, PlayerPrefs.GetString("SAVE_INFOS_1"));
			Assert.Equal(string.Empty, PlayerPrefs.GetString("SAVE_PHOTO_1"));
			Assert.False(File.Exists(Path.Combine(DataDir, first + ".png")));
			Assert.True(File.Exists(Path.Combine(DataDir, second + ".png")));
			Assert.EndsWith("deleted SUCCESSFULLY.", Find<TMPro.TMP_Text>("Canvas/SaveGameMessage/Label").text);
			// The list is rebuilt one frame after the delete.
			EngineHost.Frame();
			Assert.Equal(new[] { 2 }, EngineHost.Find("Canvas/SavedFlights/Content").GetComponentsInChildren<ItemSaved>().Select(r => r.saveID));
			AssertNoErrors();
		}
	}
}
