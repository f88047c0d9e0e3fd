using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class BootTests : EngineTest
	{
		[Fact]
		public void FirstLaunchPlaysTheTutorialOnTheRunwayAndTheNextOpensTheMenu()
		{
			Launch();
			Assert.Equal("TutorialScene", SceneManager.GetActiveScene().name);
			EngineHost.RunFrames(30);
			AirportData tncm = GameObject.Find("TNCM").GetComponent<AirportData>();
			int runway = System.Array.IndexOf(tncm.Names, "Runway_TNCM_10_Threshold");
			Assert.True(Vector3.Distance(TGAircraft.aircraftTransform.position, tncm.Positions[runway]) < 5f);
			AssertNoErrors();

			Relaunch();
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			Assert.Single(Object.FindObjectsOfType<BrilaNia>());
			AssertNoErrors();
		}

		[Fact]
		public void LoadingScreenShowsTheVersionAndFillsItsBar()
		{
			PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
			SceneManager.LoadScene(0);
			EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "LoadingScene", 10);
			EngineHost.RunFrames(2);
			Assert.Matches(@"^V3\.5\.5 \(35506\) Q\d$", Find<UIBitmapFont>("Canvas/Version").text);
			UnityEngine.UI.Image bar = Find<UnityEngine.UI.Image>("Canvas/LoadingBar");
			float last = 0f;
			while (SceneManager.GetActiveScene().name == "LoadingScene" && Time.frameCount < 300)
			{
				Assert.True(bar.fillAmount >= last);
				last = bar.fillAmount;
				EngineHost.Frame();
			}
			Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
			AssertNoErrors();
		}
	}
}
