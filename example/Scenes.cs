// The scenes and prefabs the scripts load, as the editor would have held them: each builder makes only the
// objects, components, names and inspector references the scripts look up, with blank art.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Loading holds the same name that Program's Loading check compares the active scene
		/// against, so the two must stay equal for the final wait in Main to end.
		/// </summary>
		public const string Boot = "Boot", Loading = "LoadingScene", Menu = "MenuScene", Tutorial = "TutorialScene", Game = "GameScene";

		/// <summary>
		/// Must run before the first scene load, as Main does. The indices given here are the build
		/// order, and Main's LoadScene(0) opens whichever scene is registered at index 0.
		/// </summary>
		public static void Register()
		{
			// Index 0 makes Boot the first scene Main loads.
			EngineHost.RegisterScene(Boot, 0, BuildBoot);
			EngineHost.RegisterScene(Loading, 1, BuildLoading);
			EngineHost.RegisterScene(Menu, 2, BuildMenu);
			EngineHost.RegisterScene(Tutorial, 3, BuildTutorial);
			EngineHost.RegisterScene(Game, 4, BuildGame);
			EngineHost.RegisterPrefab("BrilaNia", BuildBrilaNia);
			RegisterFlightPrefabs();
			RegisterFlightSchoolPrefabs();
		}

		/// <summary>
		/// Every city in Cities gets two prefabs under Terrain/World/&lt;key&gt;/, plus two fixed
		/// monuments and the prefix handlers for aircraft and HUD paths.
		/// </summary>
		static void RegisterFlightPrefabs()
		{
			foreach (City city in Cities)
			{
				// Each closure takes this iteration's city, so each path builds its own city.
				City c = city;
				// For the key saintmartin the path is Terrain/World/saintmartin/saintmartin.
				EngineHost.RegisterPrefab("Terrain/World/" + c.key + "/" + c.key, () => BuildCity(c));
				EngineHost.RegisterPrefab("Terrain/World/" + c.key + "/QuadMinimapReference", () => BuildMinimapQuad(c));
			}
			foreach (string monument in new[] { "Carrier", "Tanks" })
			{
				string name = monument;
				EngineHost.RegisterPrefab(name, () => Obj(name));
			}
			// Any requested path beginning with Aircraft/ is handed whole to BuildAircraft, which
			// keeps only its last segment as the name.
			EngineHost.RegisterPrefabPrefix("Aircraft/", BuildAircraft);
			EngineHost.RegisterPrefabPrefix("Hud/", BuildHud);
			RegisterWorldPrefabs();
			EngineHost.RegisterPrefab("CanvasGPS", BuildCanvasGps);
			EngineHost.RegisterPrefab("CameraForScreenshot", BuildCameraForScreenshot);
		}

		// ---- helpers ----

		public static GameObject Obj(string name, Transform parent = null)
		{
			// Parenting with worldPositionStays false keeps the new object's local position,
			// rotation and scale at their defaults relative to the parent.
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static GameObject UI(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			// The RectTransform is added before parenting, so the object joins a canvas hierarchy
			// already as a UI element.
			go.AddComponent<RectTransform>();
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static T UI<T>(string name, Transform parent) where T : Component
		{
			return UI(name, parent).AddComponent<T>();
		}

		/// <summary>
		/// A canvas is always a root object, since UI is given no parent.
		/// </summary>
		public static GameObject Canvas(string name)
		{
			GameObject go = UI(name, null);
			go.AddComponent<Canvas>();
			go.AddComponent<CanvasScaler>();
			return go;
		}

		public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
		{
			TextMeshProUGUI t = UI<TextMeshProUGUI>(name, parent);
			t.text = text;
			return t;
		}

		public static Button Button(string name, Transform parent, Action onClick)
		{
			Button b = UI<Button>(name, parent);
			// The Image becomes the button's target graphic; a null onClick leaves the button with
			// no listener.
			b.targetGraphic = b.gameObject.AddComponent<Image>();
			if (onClick != null) b.onClick.AddListener(() => onClick());
			return b;
		}

		public static Sprite BlankSprite(string name)
		{
			// A 4 by 4 texture with a centred pivot gives each blank sprite a name that Program's
			// Show can report.
			Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}

		// ---- boot and loading ----

		static void BuildBoot()
		{
			// The boot scene holds only the TutorialLoader object.
			Obj("TutorialLoader").AddComponent<TutorialLoader>();
		}

		static void BuildLoading()
		{
			GameObject canvas = Canvas("Canvas");
			TGLoadingScene loading = canvas.AddComponent<TGLoadingScene>();
			// Percentage and Version are UIBitmapFont, the first component Show checks, so the
			// show command reads their text.
			loading.percentage = UI<UIBitmapFont>("Percentage", canvas.transform);
			loading.imageBar = UI<Image>("LoadingBar", canvas.transform);
			// A Filled bar makes Show report fillAmount with two decimals instead of the sprite
			// name.
			loading.imageBar.type = Image.Type.Filled;
			loading.featuredGame = UI<Image>("FeaturedGame", canvas.transform);
			loading.featuredGame.sprite = BlankSprite("FeaturedGame");
			// The Button on the featured image lets the click command reach OpenFeatured; it has
			// no target graphic.
			loading.featuredGame.gameObject.AddComponent<Button>().onClick.AddListener(loading.OpenFeatured);
			loading.versionText = UI<UIBitmapFont>("Version", canvas.transform);
		}

		// ---- the persistent BrilaNia object ----

		static GameObject BuildBrilaNia()
		{
			GameObject go = Obj("BrilaNia");
			BrilaNia brilaNia = go.AddComponent<BrilaNia>();
			brilaNia._Ads = go.AddComponent<TGAds>();
			brilaNia._Billing = go.AddComponent<TGBilling>();
			brilaNia._Social = go.AddComponent<TGSocial>();
			brilaNia._LocalNotification = go.AddComponent<TGLocalNotification>();
			// TGUnibill sits on the same object but is not stored in any BrilaNia field.
			go.AddComponent<TGUnibill>();
			TGRecGamePlay rec = go.AddComponent<TGRecGamePlay>();
			brilaNia._RecordGameplay = rec;
			// The recording canvas is built as a root and then moved under BrilaNia, so it travels
			// with that object.
			rec.recGamePlayCanvas = Canvas("RecGamePlayCanvas");
			rec.recGamePlayCanvas.transform.SetParent(go.transform, false);
			rec.imageBlinkFaceCam = UI("ImageBlinkFaceCam", rec.recGamePlayCanvas.transform);
			rec.imageBlinkScreenOnly = UI("ImageBlinkScreenOnly", rec.recGamePlayCanvas.transform);
			// Both stop buttons call the same StopRecording.
			rec.stopButtonFaceCam = Button("StopFaceCam", rec.recGamePlayCanvas.transform, rec.StopRecording).gameObject;
			rec.stopButtonScreenOnly = Button("StopScreenOnly", rec.recGamePlayCanvas.transform, rec.StopRecording).gameObject;
			return go;
		}
	}
}
