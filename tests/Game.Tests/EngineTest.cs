using System;
using System.IO;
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

		protected static void StartEngine()
		{
			EngineHost.Reset();
			Example.Scenes.Register();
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

		public virtual void Dispose()
		{
			EngineHost.Reset();
			try { Directory.Delete(DataDir, true); } catch (IOException) { }
		}
	}
}
