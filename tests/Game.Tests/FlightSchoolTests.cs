using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The flight school in the menu (job 11) and its lessons flown in GameScene (job 26).</summary>
	public class FlightSchoolTests : EngineTest
	{
		static void OpenSchool()
		{
			OpenMenu();
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlightSchool")));
			EngineHost.RunFrames(30);
		}

		static FSButtonSelect Lesson(int number) { return Find<FSButtonSelect>("Content/Lesson" + number); }

		static bool Shown(string path) { return EngineHost.Find(path).activeInHierarchy; }

		/// <summary>Picks the lesson, presses Fly and runs until the lesson's prefab has placed the aircraft.</summary>
		static FSMissionController Fly(int number)
		{
			OpenSchool();
			Assert.True(EngineHost.Click(Lesson(number).gameObject));
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("FSCanvas(Clone)/Fly")));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 600);
			EngineHost.RunFrames(10);
			return Object.FindObjectOfType<FSMissionController>();
		}

		static string Tip() { return Find<TMP_Text>("FSTip/Label").text; }

		static string Status() { return EngineHost.Find("MissionStatus").activeInHierarchy ? Find<TMP_Text>("MissionStatus/Title").text : ""; }

		[Fact]
		public void TheSchoolShowsLockedLessonsSelectsOneAndTheUnlockPurchaseOpensAllAndTheCertificate()
		{
			OpenSchool();
			Assert.Equal(1, Lesson(1).IsLocked);
			Assert.Equal(0, Lesson(2).IsLocked);
			Assert.True(Shown("FSCanvas(Clone)/Fly"));
			Assert.True(Shown("CertificateButton/Lock"));
			Assert.NotNull(Object.FindObjectOfType<TGAircraftInfo>());

			Assert.True(EngineHost.Click(Lesson(4).gameObject));
			EngineHost.RunFrames(5);
			Assert.False(Shown("FSCanvas(Clone)/Fly"));
			Assert.True(Shown("FSCanvas(Clone)/unlockfsmissions"));
			Assert.Equal(3, PlayerPrefs.GetInt("LAST_FSMISSION_SELECTED"));
			Assert.Equal("MissionPrefabs/Ufo", PlayerPrefs.GetString("FSMissionPrefab"));
			Assert.Equal("Aircraft/learjet_45", PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB"));
			Assert.Equal("INAIR", PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO"));
			Assert.Equal("learjet_45", Object.FindObjectOfType<TGAircraftInfo>().prefabName);
			Assert.Equal("learjet_45_school", Object.FindObjectOfType<TGAircraftCreator>().airplane.GetComponent<SkinnedMeshRenderer>().material.name);

			FSZoomTree zoom = Object.FindObjectOfType<FSZoomTree>();
			zoom.ZoomSlider.value = 0.5f;
			Assert.Equal(0.5f, zoom.Content.localScale.x);

			StorePays();
			Assert.True(EngineHost.Click(EngineHost.Find("FSCanvas(Clone)/unlockfsmissions")));
			EngineHost.RunFrames(5);
			Assert.Equal(1, Lesson(4).IsLocked);
			Assert.True(Shown("FSCanvas(Clone)/Fly"));
			Assert.False(Shown("CertificateButton/Lock"));
			Assert.True(Shown("FSCanvas(Clone)/Certificate"));
			Assert.Equal(BrilaNia.Social.GetUserName(), Find<TMP_Text>("Certificate/PlayerName").text);

			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/Back")));
			EngineHost.RunFrames(5);
			Assert.False(Shown("FSCanvas(Clone)"));
			Assert.True(FSGoToFlightSchool.backFromFS);
			AssertNoErrors();
		}

		[Fact]
		public void TheTaxiLessonFlownFromFlyCompletesAndOpensTheLessonsBelowIt()
		{
			FSMissionController lesson = Fly(1);
			Assert.Equal(FSMissionController.FSMissionType.Tour, lesson.MissionType);
			Assert.True(TGGameManager.isFsMission);
			Vector3 start = lesson.transform.Find("StartPoint").position;
			Assert.True(Vector3.Distance(TGAircraft.aircraftTransform.position, start) < 1f);

			EngineHost.SetAxis("throttle joystick", 0.4f);
			EngineHost.RunUntil(() => lesson.CountOfObjectives == 1, 3600);
			Assert.Equal("Objective complete, now go to the next objective.", Tip());
			Assert.Equal(0, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			EngineHost.RunSeconds(10f);
			EngineHost.SetAxis("throttle joystick", 0.99f);
			Assert.True(EngineHost.RunUntil(() => Status() == "MISSION COMPLETED", 3600));
			Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			Assert.True(Object.FindObjectOfType<FSCameraLookAt>() != null);

			EngineHost.RunUntil(() => Shown("FlightCompleted"), 1200);
			Assert.True(EngineHost.Click(EngineHost.Find("FlightCompleted/Completed/Continue")));
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "MenuScene", 600);
			EngineHost.RunFrames(5);
			Assert.True(EngineHost.Click(EngineHost.Find("Canvas/FlightSchool")));
			EngineHost.RunFrames(30);
			Assert.Equal(1, Lesson(2).IsLocked);
			Assert.Equal(1, Lesson(3).IsLocked);
			Assert.Equal(0, Lesson(4).IsLocked);
			Assert.Equal(1, PlayerPrefs.GetInt("FSMISSION_STATE1"));
			Assert.Equal(0, PlayerPrefs.GetInt("FSMISSION_DONE_UNLOCK_NEXT_MISSION"));
			AssertNoErrors();
		}
	}
}
