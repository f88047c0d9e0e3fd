// The flight: the tutorial and game scenes, the city worlds.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// ---- the flight: tutorial and game scenes ----

		static void BuildTutorial()
		{
			// The flight roots are built first, then the tutorial overlay on top of them.
			BuildFlightScene();
			GameObject canvas = Canvas("TutorialCanvas");
			// The tutorial canvas starts hidden.
			canvas.SetActive(false);
			TutorialConfigSet tutorial = Obj("TutorialConfig").AddComponent<TutorialConfigSet>();
			tutorial.FirstPosObj = Obj("FirstPos").transform;
			tutorial.TutorialCanvas = canvas;
			// Seven steps, and only Step0 starts active.
			tutorial.TutorialObjs = new GameObject[7];
			for (int i = 0; i < tutorial.TutorialObjs.Length; i++)
			{
				tutorial.TutorialObjs[i] = UI("Step" + i, canvas.transform);
				tutorial.TutorialObjs[i].SetActive(i == 0);
			}
			BuildTutorialArrows(tutorial);
		}

		static void BuildGame()
		{
			// The game scene is the bare flight scene with no tutorial parts.
			BuildFlightScene();
		}

		/// <summary>The scene roots of a flight: the game manager, input, the sky and its weather.</summary>
		static void BuildFlightScene()
		{
			Obj("GameManager").AddComponent<TGGameManager>();
			Obj("SaveAndLoadGame").AddComponent<SaveAndLoadGame>();
			Obj("InputsManager").AddComponent<TGInputsManager>();
			// The EventSystem object is made through UI, so it carries a RectTransform.
			UI("EventSystem", null).AddComponent<EventSystem>();

			GameObject skyDome = Obj("SkyDome");
			skyDome.AddComponent<TOD_Sky>();
			TOD_WeatherManager weather = skyDome.AddComponent<TOD_WeatherManager>();
			skyDome.AddComponent<TOD_Time>();
			TOD_ReflectionProbe probe = Obj("SkyDome-ReflectionProbe", skyDome.transform).AddComponent<TOD_ReflectionProbe>();
			// The probe reads a ReflectionProbe already on its object instead of adding one.
			probe.probe = probe.GetComponent<ReflectionProbe>();

			GameObject skyCamera = Obj("SkyCamera");
			skyCamera.AddComponent<Camera>();
			weather.tod_Camera = skyCamera.AddComponent<TOD_Camera>();

			TOD_RainManager rain = Obj("RainManager").AddComponent<TOD_RainManager>();
			// Rain starts switched off.
			rain.RainEnabled = false;
			rain.weatherManager = weather;
			rain.ThunderWhiteOBJ = Obj("ThunderWhite", rain.transform);
			rain.ThunderWhiteOBJ.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			rain.tod_rain = Obj("Rain", rain.transform).AddComponent<TOD_Rain>();
			BuildSkyEffects(skyDome, skyCamera, rain);
			AddWaypointMarker();
		}

		/// <summary>
		/// A city's bounds are in degrees of latitude and longitude; worldX and worldY are its size
		/// in world units.
		/// </summary>
		class City
		{
			public string key, name;
			public float top, left, bottom, right, worldX, worldY;

			/// <summary>Where a latitude and longitude lie in the city's world, as TGGameManager places them.</summary>
			public Vector3 WorldPosition(float latitude, float longitude)
			{
				// The map is linear and centred on the origin: in SaintMartin a longitude equal to
				// left gives x -25287.25, equal to right gives +25287.25, and the latitude halfway
				// between bottom and top gives z 0.
				return new Vector3((longitude - left) / (right - left) * worldX - worldX / 2f, 0f, (latitude - bottom) / (top - bottom) * worldY - worldY / 2f);
			}
		}

		static readonly City[] Cities =
		{
			new City { key = "saintmartin", name = "SaintMartin", top = 18.300522f, left = -63.211147f, bottom = 17.868166f, right = -62.75632f, worldX = 50574.5f, worldY = 50574.375f },
			new City { key = "lasvegas", name = "LasVegas", top = 37.33238f, left = -116.4243f, bottom = 35.494255f, right = -114.14002f, worldX = 254001f, worldY = 254000.5f },
		};

		/// <summary>
		/// The invariant culture makes decimal points parse the same under every locale.
		/// </summary>
		static float Num(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>A city world: its ground, and its airports (from the shipped fix and runway data) with their
		/// runway thresholds in pairs, each turned so that the aircraft, turned a further 90 degrees, faces
		/// along the runway.</summary>
		static GameObject BuildCity(City city)
		{
			GameObject root = Obj(city.key);
			// The ground spans the whole world; its centre at y -5 with a height of 10 puts its
			// top face at y 0.
			BoxCollider ground = Obj("Ground", root.transform).AddComponent<BoxCollider>();
			ground.size = new Vector3(city.worldX, 10f, city.worldY);
			ground.center = new Vector3(0f, -5f, 0f);

			// The shared runway list is loaded again for each city and split into lines.
			string[] runways = Resources.Load<TextAsset>("Runways").text.Split('\n');
			foreach (string line in Resources.Load<TextAsset>(city.name + "FinalFixInfos").text.Split('\n'))
			{
				string[] fix = line.Trim().Split('|');
				// Only fix lines with at least seven fields whose third field is 6 or 7 are kept.
				if (fix.Length < 7 || (fix[2] != "6" && fix[2] != "7")) continue;
				// The airport code is the seventh field's text before any <#> marker.
				string icao = fix[6].Split(new[] { "<#>" }, StringSplitOptions.None)[0];
				System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<Vector3> positions = new System.Collections.Generic.List<Vector3>();
				System.Collections.Generic.List<Quaternion> rotations = new System.Collections.Generic.List<Quaternion>();
				foreach (string runway in runways)
				{
					string[] r = runway.Trim().Split('|');
					// A runway line needs exactly seven fields, the first being the code: the end
					// names are fields 1 and 4, the latitude and longitude of each end fields 2
					// and 3 and fields 5 and 6.
					if (r.Length != 7 || r[0] != icao) continue;
					Vector3 a = city.WorldPosition(Num(r[2]), Num(r[3])), b = city.WorldPosition(Num(r[5]), Num(r[6]));
					// The heading runs clockwise from +z: if b lies due +x of a, atan2 gives 90,
					// so a's threshold turns to 0 degrees and b's to 180.
					float heading = Mathf.Atan2(b.x - a.x, b.z - a.z) * Mathf.Rad2Deg;
					names.Add("Runway_" + icao + "_" + r[1] + "_Threshold");
					positions.Add(a);
					rotations.Add(Quaternion.Euler(0f, heading - 90f, 0f));
					names.Add("Runway_" + icao + "_" + r[4] + "_Threshold");
					positions.Add(b);
					rotations.Add(Quaternion.Euler(0f, heading + 90f, 0f));
				}
				// Each kept fix line makes its own AirportData, even when no runway matched and
				// its arrays stay empty.
				AirportData airport = Obj(icao, root.transform).AddComponent<AirportData>();
				airport.Names = names.ToArray();
				airport.Positions = positions.ToArray();
				airport.Rotations = rotations.ToArray();
				// The airport sits midway between its first runway's two thresholds; with none it
				// keeps its default position.
				if (positions.Count > 1) airport.transform.position = (positions[0] + positions[1]) / 2f;
			}
			BuildWorldVolumes(city, root);
			BuildDayAndNight(root);
			return root;
		}

		/// <summary>The quad that ties the city's minimap picture to the world: its scale spans the world.</summary>
		static GameObject BuildMinimapQuad(City city)
		{
			GameObject quad = Obj("QuadMinimapReference");
			quad.AddComponent<MeshRenderer>().sharedMaterial = new Material { mainTexture = new Texture2D(256, 256) };
			// The quad's scale equals the world's size, worldX by worldY.
			quad.transform.localScale = new Vector3(city.worldX, city.worldY, 1f);
			return quad;
		}

		static AudioSource Sound(string name, Transform parent)
		{
			// Each sound is a named child holding one AudioSource, so it can be found by name
			// under its parent.
			return Obj(name, parent).AddComponent<AudioSource>();
		}
	}
}
