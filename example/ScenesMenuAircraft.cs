// The menu's aircraft: the family's types and the type's liveries, the showcase where the chosen type is
// previewed, and what moves by itself on the menu's screens.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The types bar (the back button's types scroll), the liveries bar, and the showcase camera.</summary>
		static void BuildMenuAircraft(Transform c, ButtonBackScript back)
		{
			AirplanesTypeManager typeManager = Obj("AirplanesTypeManager").AddComponent<AirplanesTypeManager>();
			typeManager.airplanesTxtFile = Resources.Load<TextAsset>("AirplanesTypes");

			Image fade = UI<Image>("FadeInOut", c);
			AirplanesTypesScrollManager types = back.scrollAirplanesTypes.AddComponent<AirplanesTypesScrollManager>();
			types.myTransform = types.GetComponent<RectTransform>();
			types.myTransform.anchoredPosition = new Vector2(0f, -225f);
			types.airplanesManager = typeManager;
			types.fadeinout = fade;
			types.content = ScrollContent(types.transform);
			types.tgroup = types.content.gameObject.AddComponent<ToggleGroup>();
			types.toBlockScrollCanvasGroup = new[] { types.gameObject.AddComponent<CanvasGroup>() };
			types.hoursPromoItems = new GameObject[0];
			types.airplaneButtonPrefab = EngineHost.Prefab(BuildAirplaneTypeButton);

			LiveryScrollManager liveries = UI<LiveryScrollManager>("Liveries", c);
			liveries.content = ScrollContent(liveries.transform);
			liveries.tgroup = liveries.content.gameObject.AddComponent<ToggleGroup>();
			liveries.liverySprites = new Sprite[0];
			liveries.liveryButtonPrefab = EngineHost.Prefab(BuildLiveryButton);

			GameObject showcase = Obj("Main Camera");
			showcase.tag = "MainCamera";
			showcase.AddComponent<Camera>();
			showcase.AddComponent<TOD_Camera>();
			DepthOfField depth = showcase.AddComponent<DepthOfField>();
			CameraAnimationController cameras = showcase.AddComponent<CameraAnimationController>();
			cameras.cameraAnimations = new CameraAnimation[]
			{
				showcase.AddComponent<CameraFront>(), showcase.AddComponent<CameraBack>(), showcase.AddComponent<CameraRotateTop>(),
				showcase.AddComponent<CameraFoward>(), showcase.AddComponent<CameraRotateBackwards>(), showcase.AddComponent<CameraFlyLeft>(),
			};
			foreach (CameraAnimation animation in showcase.GetComponents<CameraAnimation>()) animation.depthOfField = depth;
			BuildMenuShowcase(c, showcase);
		}

		/// <summary>What moves by itself on the menu: the showcase camera turning around the preview's spot with a
		/// slight head movement, the turntable, the scrolling clouds, the Fly now sparkle, and the sort buttons.</summary>
		static void BuildMenuShowcase(Transform c, GameObject showcase)
		{
			GameObject spot = Obj("Showcase");
			showcase.AddComponent<RotateCamAround>().lookObject = spot;
			Obj("Turntable", spot.transform).AddComponent<OnlyRotate>();
			AnimateOffset clouds = UI<AnimateOffset>("Clouds", c);
			clouds.image = clouds.gameObject.AddComponent<RawImage>();
			ParticleEffectToUI sparkle = UI<ParticleEffectToUI>("Sparkle", c.Find("FlyNow"));
			sparkle.gameObject.AddComponent<Image>();
			sparkle.MinMax = new Vector2(0.5f, 1.5f);
			sparkle.RotMult = 20f;
			Transform sort = UI("Sort", c.Find("Missions")).transform;
			foreach (SortButton.SortType type in Enum.GetValues(typeof(SortButton.SortType)))
			{
				SortButton button = UI<SortButton>(type.ToString(), sort);
				button.type = type;
				button.myImage = button.gameObject.AddComponent<Image>();
				button.onImage = BlankSprite("SortOn");
				button.offImage = BlankSprite("SortOff");
				button.myImage.sprite = button.offImage;
			}
		}

		/// <summary>A horizontal scroll under the bar: Scroll (ScrollRect) / Viewport / Content, as SnapTo walks it.</summary>
		static Transform ScrollContent(Transform bar)
		{
			ScrollRect scroll = UI<ScrollRect>("Scroll", bar);
			Transform viewport = UI("Viewport", scroll.transform).transform;
			scroll.content = UI("Content", viewport).GetComponent<RectTransform>();
			return scroll.content;
		}

		/// <summary>A row of the types bar: the type's name and its toggle.</summary>
		static GameObject BuildAirplaneTypeButton()
		{
			GameObject root = UI("AirplaneTypeButton", null);
			AirplanesTypeButton button = root.AddComponent<AirplanesTypeButton>();
			Toggle toggle = root.AddComponent<Toggle>();
			toggle.targetGraphic = root.AddComponent<Image>();
			toggle.onValueChanged.AddListener(button.AirplaneSelected);
			button.myCanvasGroup = root.AddComponent<CanvasGroup>();
			button.TEXT_AIRPLANENAME = Tmp("Name", root.transform);
			return root;
		}

		/// <summary>A tile of the liveries bar: the livery's picture and its toggle.</summary>
		static GameObject BuildLiveryButton()
		{
			GameObject root = UI("LiveryButton", null);
			LiveryButton button = root.AddComponent<LiveryButton>();
			Toggle toggle = root.AddComponent<Toggle>();
			toggle.onValueChanged.AddListener(button.LiverySelected);
			button.myCanvasGroup = root.AddComponent<CanvasGroup>();
			button.liveryImage = UI<Image>("Livery", root.transform);
			toggle.targetGraphic = button.liveryImage;
			return root;
		}

		/// <summary>What the menu shows of an aircraft type: its family and liveries (material names
		/// Aircraft/Materials/DIF_family_livery_airplane and _opacity) and cabin materials.</summary>
		static void AircraftLooks(string name, TGAircraftInfo info)
		{
			info.family = name.StartsWith("cessna") ? "CESSNA" : name.StartsWith("learjet") ? "LEARJET" : name.StartsWith("airbus_380") ? "BIG"
				: name.StartsWith("airbus") ? "A320" : name.Substring(0, name.IndexOf('_')).ToUpperInvariant();
			info.liveryAirlines = name.StartsWith("cessna") ? new[] { "WHITE", "RED", "BLUE" }
				: name.StartsWith("learjet") ? new[] { "WHITE", "GOLD" } : name.StartsWith("airbus") ? new[] { "WHITE", "EMIRATES", "STAR" } : new[] { "WHITE" };
			info.liveryCargo = new[] { "CARGO" };
			info.materialCabine = "DIF_" + info.family + "_cabine";
			info.materialCabineOpacity = "DIF_" + info.family + "_cabine_opacity";
		}

		/// <summary>What the preview's camera fog looks up on waking in the menu: the sky's reflection probe and
		/// rain manager, as in the flight, with the showcase camera as the sky's.</summary>
		static void BuildMenuSkyParts(GameObject skyDome, TOD_WeatherManager weather)
		{
			TOD_ReflectionProbe probe = Obj("SkyDome-ReflectionProbe", skyDome.transform).AddComponent<TOD_ReflectionProbe>();
			probe.probe = probe.GetComponent<ReflectionProbe>();
			TOD_RainManager rain = Obj("RainManager").AddComponent<TOD_RainManager>();
			rain.RainEnabled = false;
			rain.weatherManager = weather;
			weather.tod_Camera = GameObject.Find("Main Camera").GetComponent<TOD_Camera>();
			rain.ThunderWhiteOBJ = Obj("ThunderWhite", rain.transform);
			rain.ThunderWhiteOBJ.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			rain.tod_rain = Obj("Rain", rain.transform).AddComponent<TOD_Rain>();
		}
	}
}
