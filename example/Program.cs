// The start: does Unity's part and no more. Registers the scenes and prefabs, loads the boot scene, runs the
// frame loop and passes on the player's input typed on standard input, one line each (the arguments name the
// edition and platform the build is made for, a TGBuildType such as OUT_OF_HOURS and a TGPlatformTarget such as
// Android_GooglePlay; Paid and the desktop when none):
//   frames N | click <object path> | press/release <object path> | button <name> | key <KeyCode> | axis <name> <value> |
//   tilt <x> <y> <z> | slide <object path> <value> | drag <object path> <x> <y> | show <object path> | pinch <pixels> |
//   quit
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			foreach (string arg in args)
				if (Enum.IsDefined(typeof(TGPlatformTarget), arg)) TGBuildConfig.BUILD_PLATFORM = (TGPlatformTarget)Enum.Parse(typeof(TGPlatformTarget), arg);
				else TGBuildConfig.BUILD_TYPE = (TGBuildType)Enum.Parse(typeof(TGBuildType), arg, true);
			Scenes.Register();
			SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[scene] " + scene.name);
			SceneManager.LoadScene(0);
			EngineHost.Frame();

			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				try { Command(line.Trim()); }
				catch (Exception e) { Console.WriteLine("! " + e.Message); }
			}
			if (!EngineHost.QuitRequested) EngineHost.RunUntil(() => !Loading(), 3000);
			EngineHost.Shutdown();
			return 0;
		}

		static bool Loading()
		{
			return SceneManager.GetActiveScene().name == "LoadingScene" || Time.frameCount < 2;
		}

		static void Command(string line)
		{
			if (line.Length == 0 || line.StartsWith("#")) return;
			string[] w = line.Split(new[] { ' ' }, 2);
			string arg = w.Length > 1 ? w[1].Trim() : string.Empty;
			switch (w[0])
			{
				case "frames":
					EngineHost.RunFrames(int.Parse(arg));
					break;
				case "click":
					if (!EngineHost.Click(Find(arg))) Console.WriteLine("! nothing to click at " + arg);
					break;
				case "press":
				case "release":
					if (!EngineHost.Press(Find(arg), w[0] == "press")) Console.WriteLine("! nothing to " + w[0] + " at " + arg);
					break;
				case "button":
					EngineHost.SetButton(arg, true);
					EngineHost.Frame();
					EngineHost.SetButton(arg, false);
					break;
				case "key":
					EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					EngineHost.Frame();
					break;
				case "axis":
					int space = arg.LastIndexOf(' ');
					EngineHost.SetAxis(arg.Substring(0, space), F(arg.Substring(space + 1)));
					break;
				case "tilt":
					string[] t = arg.Split(' ');
					EngineHost.SetAcceleration(new Vector3(F(t[0]), F(t[1]), F(t[2])));
					break;
				case "slide":
					int at = arg.LastIndexOf(' ');
					if (!EngineHost.Slide(Find(arg.Substring(0, at)), F(arg.Substring(at + 1)))) Console.WriteLine("! no slider to move at " + arg);
					break;
				case "drag":
					string[] d = arg.Split(' ');
					EngineHost.Press(Find(d[0]), true);
					EngineHost.Drag(Find(d[0]), new Vector2(F(d[1]), F(d[2])));
					break;
				case "show":
					Console.WriteLine(arg + ": " + Show(Find(arg)));
					break;
				case "focus":
					EngineHost.SetFocus(arg == "on");
					EngineHost.Frame();
					break;
				case "quit":
					EngineHost.QuitRequested = true;
					break;
				case "pinch":
					Pinch(F(arg));
					break;
				default:
					throw new ArgumentException("unknown command '" + w[0] + "'");
			}
		}

		/// <summary>Two fingers about the screen's centre move apart (positive) or together (negative) by the pixels
		/// in one frame, then lift.</summary>
		static void Pinch(float pixels)
		{
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f), step = new Vector2(pixels / 2f, 0f), finger = new Vector2(100f, 0f);
			EngineHost.SetTouches(new Touch { position = centre - finger - step, deltaPosition = -step, phase = TouchPhase.Moved },
				new Touch { position = centre + finger + step, deltaPosition = step, phase = TouchPhase.Moved });
			EngineHost.Frame();
			EngineHost.SetTouches();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static GameObject Find(string path)
		{
			GameObject go = EngineHost.Find(path);
			if (go == null) throw new ArgumentException("no object at " + path);
			return go;
		}

		/// <summary>The text, value or state the player would see on the object.</summary>
		public static string Show(GameObject go)
		{
			string state = go.activeInHierarchy ? "" : " (hidden)";
			UIBitmapFont bitmap = go.GetComponent<UIBitmapFont>();
			if (bitmap != null) return bitmap.text + state;
			TMP_Text tmp = go.GetComponent<TMP_Text>();
			if (tmp != null) return tmp.text + state;
			Text text = go.GetComponent<Text>();
			if (text != null) return text.text + state;
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) return (toggle.isOn ? "on" : "off") + state;
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) return slider.value.ToString(CultureInfo.InvariantCulture) + state;
			Image image = go.GetComponent<Image>();
			if (image != null && image.type == Image.Type.Filled) return image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + state;
			if (image != null && image.sprite != null) return image.sprite.name + state;
			return go.activeInHierarchy ? "shown" : "hidden";
		}
	}
}
