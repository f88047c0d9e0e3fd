// Weather and time of day: the weather and time panel, the sky's effects (clouds, fog, rain and thunder) and the
// city's objects that follow day and night.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The sky's own effects: its cloud animation, and what the rain and thunder need.</summary>
		static void BuildSkyEffects(GameObject skyDome, GameObject skyCamera, TOD_RainManager rain)
		{
			skyDome.AddComponent<TOD_Animation>();
			rain.ThunderPrefab = EngineHost.Prefab(() => Obj("Thunder"));
			rain.ThunderSounds = new[] { new AudioClip { name = "Thunder1" }, new AudioClip { name = "Thunder2" } };
			rain.RainAudio = new AudioClip { name = "Rain" };
			rain.DisableThunder = 2f;
			rain.MaxAndMinXOfThunder = new Vector2(-30f, 30f);
			rain.TimesToBlinkBtweenValues = new Vector2(1f, 3f);
			rain.RandomDelayTimers = new Vector2(0.05f, 0.2f);
			rain.MinMaxAlphaOfWhite = new Vector2(0.3f, 0.8f);
			rain.ThunderVolumes = new Vector2(0.5f, 1f);
		}

		/// <summary>The aircraft's part of the weather: the clouds around it, and the fog its camera draws.</summary>
		static void BuildAircraftWeather(GameObject aircraft, GameObject mainCamera)
		{
			TGCloudSystem clouds = aircraft.AddComponent<TGCloudSystem>();
			clouds.prefabEffectOnCamera = EngineHost.Prefab(() =>
			{
				GameObject effect = Obj("CloudEffectOnCamera");
				effect.AddComponent<MeshRenderer>().sharedMaterial = new Material();
				effect.AddComponent<TGEffectCloudOnCamera>();
				return effect;
			});
			clouds.prefCloud = new[] { EngineHost.Prefab(() =>
			{
				GameObject cloud = Obj("Cloud");
				cloud.layer = LayerMask.NameToLayer("Clouds");
				BoxCollider box = cloud.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(1f, 1f, 0.05f);
				cloud.AddComponent<TGCloud>();
				return cloud;
			}) };
			mainCamera.AddComponent<TOD_Fog>();
		}

		/// <summary>The city's lights, sounds, particles and renderers that follow the day, the night and the hour.</summary>
		static void BuildDayAndNight(GameObject city)
		{
			Transform t = Obj("DayAndNight", city.transform).transform;
			Obj("StreetLights", t).AddComponent<Light>().gameObject.AddComponent<TOD_LightAtNight>();
			Obj("Floodlights", t).AddComponent<Light>().gameObject.AddComponent<TOD_LightAtDay>();
			Obj("HarbourLights", t).AddComponent<Light>().gameObject.AddComponent<TOD_LightAtTime>();
			Sound("Birds", t).gameObject.AddComponent<TOD_AudioAtDay>();
			Sound("Crickets", t).gameObject.AddComponent<TOD_AudioAtNight>();
			Sound("Surf", t).gameObject.AddComponent<TOD_AudioAtTime>();
			Obj("Haze", t).AddComponent<ParticleSystem>().gameObject.AddComponent<TOD_ParticleAtDay>();
			Obj("Fireflies", t).AddComponent<ParticleSystem>().gameObject.AddComponent<TOD_ParticleAtNight>();
			Obj("ChimneySmoke", t).AddComponent<ParticleSystem>().gameObject.AddComponent<TOD_ParticleAtTime>();
			Obj("CityGlow", t).AddComponent<MeshRenderer>().gameObject.AddComponent<TOD_RenderAtNight>();
			Obj("Billboards", t).AddComponent<MeshRenderer>().gameObject.AddComponent<TOD_RenderAtDay>();
		}

		/// <summary>The menu's sky behind the showcase, whose hour a mission's preset sets, and the weather panel.</summary>
		static GameObject BuildMenuWeather(Transform canvas)
		{
			GameObject skyDome = Obj("SkyDome");
			skyDome.AddComponent<TOD_Sky>();
			TOD_WeatherManager weather = skyDome.AddComponent<TOD_WeatherManager>();
			BuildMenuSkyParts(skyDome, weather);
			return BuildWeatherPanel(canvas, null, Obj("WeatherChange").AddComponent<HUDWeatherChange>());
		}

		/// <summary>The flight's back button: the stack of opened windows, and the menu buttons the GPS map hides.</summary>
		static void BuildHudBack(Transform layout)
		{
			ButtonBackScript back = UI<ButtonBackScript>("Back", layout);
			back.buttonBuy = UI("Buy", back.transform);
			back.UnlockAllMissionsButton = UI("UnlockAllMissions", back.transform);
			back.unlockAirplaneWithHoursButton = UI("UnlockWithHours", back.transform);
		}

		/// <summary>The weather and time panel: date, time, clouds, visibility, wind, turbulence and temperature.</summary>
		static GameObject BuildWeatherPanel(Transform parent, HUDPause pause, HUDWeatherChange change)
		{
			HUDWeaterTime w = UI<HUDWeaterTime>("HUD-Weather", parent);
			Transform p = w.transform;
			w.hudPause = pause;
			w.weatherChange = change;
			w.sliderVisibility = WeatherSlider("Visibility", p, w.onChangeVisibility, out w.barVisibility, out w.textValueVisibility);
			w.sliderWindSpeed = WeatherSlider("WindSpeed", p, w.onChangeWindSpeed, out w.barWindSpeed, out w.textValueWindSpeed);
			w.sliderWindDirection = WeatherSlider("WindDirection", p, w.onChangeWindDirection, out w.barWindDirection, out w.textValueWindDirection);
			w.sliderTurbulence = WeatherSlider("Turbulence", p, w.onChangeTurbulence, out w.barTurbulence, out w.textValueTurbulence);
			w.sliderTemperature = WeatherSlider("Temperature", p, w.onChangeTemperature, out w.barTemperature, out w.textValueTemperature);
			w.clearNormal = WeatherKind("Clear", p, w.changeWeaterToClear, out w.clearSelected);
			w.fewNormal = WeatherKind("Few", p, w.changeWeaterToFew, out w.fewSelected);
			w.scatteredNormal = WeatherKind("Scattered", p, w.changeWeaterToScattered, out w.scatteredSelected);
			w.stormNormal = WeatherKind("Storm", p, w.changeWeaterToStorm, out w.stormSelected);
			w.textHour = Stepper("Hour", p, w.changeHour);
			w.textMinute = Stepper("Minute", p, w.changeMinute);
			w.textMonth = Stepper("Month", p, w.changeMonth);
			w.textDay = Stepper("Day", p, w.changeDay);
			w.textYear = Stepper("Year", p, w.changeYear);
			w.textAmPm = Tmp("Text", Button("AmPm", p, () => w.changeAMPM(1)).transform);
			Button("Back", p, w.onBack);
			Button("Ok", p, w.onResume);
			w.gameObject.SetActive(false);
			return w.gameObject;
		}

		static Slider WeatherSlider(string name, Transform parent, Action changed, out Image bar, out TMPro.TextMeshProUGUI value)
		{
			Slider slider = UI<Slider>(name, parent);
			slider.onValueChanged.AddListener(v => changed());
			bar = UI<Image>("Bar", slider.transform);
			bar.type = Image.Type.Filled;
			value = Tmp("Value", slider.transform);
			return slider;
		}

		static Image WeatherKind(string name, Transform parent, Action choose, out Image selected)
		{
			Button button = Button(name, parent, choose);
			selected = UI<Image>("Selected", button.transform);
			return UI<Image>("Normal", button.transform);
		}

		/// <summary>A value with its up and down buttons.</summary>
		static TMPro.TextMeshProUGUI Stepper(string name, Transform parent, Action<int> change)
		{
			Transform t = UI(name, parent).transform;
			Button("Up", t, () => change(1));
			Button("Down", t, () => change(-1));
			return Tmp("Text", t);
		}
	}
}
