using System;
using System.Globalization;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts the engine afresh, with its saved data in a new temporary folder.</summary>
	public abstract class EngineTest : IDisposable
	{
		protected readonly string DataDir;

		protected EngineTest()
		{
			DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataDir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			EngineHost.EchoLog = false;
			StartEngine();
		}

		/// <summary>As a new process: the engine reset, and the statics a launch sets back as the build has them.</summary>
		protected static void StartEngine()
		{
			EngineHost.Reset();
			UnityEngine.Random.InitState(0);
			Unibiller.onBillerReady = null;
			Unibiller.onTransactionsRestored = null;
			Unibiller.onPurchaseFailed = null;
			Unibiller.onPurchaseCompleteEvent = null;
			Unibiller.onPurchaseDeferred = null;
			TGBuildConfig.BUILD_TYPE = TGBuildType.Paid;
			TGGameManager.isTutorial = false;
			TGGameManager.isFsMission = false;
			TGGameManager.selectedMission = null;
			FSGoToFlightSchool.backFromFS = false;
			FSGoToFlightSchool.LastSelectedTypeByn = null;
			FSGoToFlightSchool.LastSelectedLiveryBtn = null;
			AirplanesTypeButton.airplaneInstance = null;
			if (catalogue == null) catalogue = Array.ConvertAll(TGInApps.INAPPS, inapp => inapp.purchased);
			for (int i = 0; i < catalogue.Length; i++) TGInApps.INAPPS[i].purchased = catalogue[i];
			Example.Scenes.Register();
		}
		static bool[] catalogue;

		/// <summary>The store takes payment: what the stand-in refuses, the test completes (test code only).</summary>
		protected static void StorePays()
		{
			Unibiller.onPurchaseFailed = failed => Unibiller.onPurchaseCompleteEvent(new PurchaseEvent(failed.PurchasedItem));
		}

		/// <summary>The build is made for this edition: the catalogue is loaded again, reading it as a build's does.</summary>
		protected static void Edition(TGBuildType edition)
		{
			TGBuildConfig.BUILD_TYPE = edition;
			DynamicMethod load = new DynamicMethod("LoadCatalogue", null, Type.EmptyTypes, typeof(TGInApps).Module, true);
			ILGenerator il = load.GetILGenerator();
			il.Emit(OpCodes.Call, typeof(TGInApps).TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)load.CreateDelegate(typeof(Action)))();
		}

		protected static TGInAppPurchase InApp(string bundle)
		{
			return Array.Find(TGInApps.INAPPS, inapp => inapp.bundle == bundle);
		}

		protected static void OpenMenu()
		{
			PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
			Launch();
			EngineHost.RunFrames(5);
		}

		/// <summary>Starts the game as the player does and runs until the loading screen has gone.</summary>
		protected static void Launch()
		{
			SceneManager.LoadScene(0);
			EngineHost.RunUntil(() => Time.frameCount > 2 && SceneManager.GetActiveScene().name != "LoadingScene", 1200);
		}

		/// <summary>The player closes the game and opens it again: saved data stays, everything else starts over.</summary>
		protected static void Relaunch()
		{
			EngineHost.Shutdown();
			StartEngine();
			Launch();
		}

		protected static bool Shown(string path)
		{
			return EngineHost.Find(path).activeInHierarchy;
		}

		protected static T Find<T>(string path) where T : Component
		{
			GameObject go = EngineHost.Find(path);
			Assert.True(go != null, "no object at " + path);
			return go.GetComponent<T>();
		}

		protected static void AssertNoErrors()
		{
			Assert.Empty(EngineHost.Errors);
		}

		/// <summary>The job run on a device whose culture writes decimals with a comma.</summary>
		protected static void OnACommaDecimalDevice(Action job)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				job();
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		public virtual void Dispose()
		{
			EngineHost.Reset();
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
