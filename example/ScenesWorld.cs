// The world that streams in around the aircraft: the city's terrain tiles, building zones and airport volumes,
// the spawners the aircraft carries, and the pieces they bring in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		const int TerrainTiles = 3;
		// The zone's buildings, by their index in TGCityBuildingsSpawner: casacinza, prediobig4, igreja, TREE02_LOD01.
		static readonly int[] BuildingMeshes = { 4, 25, 38, 13 };

		static void RegisterWorldPrefabs()
		{
			EngineHost.RegisterPrefab("AirplaneSpawners", BuildAirplaneSpawners);
			EngineHost.RegisterPrefabPrefix("Terrain/World/", BuildWorldPiece);
			EngineHost.RegisterPrefabPrefix("Terrain/IndividualPrefabs/", path => Obj(path.Substring(path.LastIndexOf('/') + 1)));
			EngineHost.RegisterPrefab("SpriteLights2017", () => Obj("SpriteLights2017").AddComponent<RunwayLights>().gameObject);
			// The layer matrix: the spawners and the wheels pass through the clouds.
			EngineHost.IgnoreLayers("Spawner", "Clouds");
			EngineHost.IgnoreLayers("Wheel", "Clouds");
		}

		/// <summary>A flat trigger volume on the ground, where the aircraft's spawners meet it.</summary>
		static BoxCollider Volume(GameObject go, Vector3 size)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(size.x, 2f, size.z);
			box.center = new Vector3(0f, -1f, 0f);
			return box;
		}

		/// <summary>The spawners under the aircraft: one sphere for each kind of piece they bring in.</summary>
		static GameObject BuildAirplaneSpawners()
		{
			GameObject root = Obj("AirplaneSpawners");
			foreach (TGSpawner.ObjectToSpawnTypes kind in Enum.GetValues(typeof(TGSpawner.ObjectToSpawnTypes)))
			{
				GameObject go = Obj(kind + "Spawner", root.transform);
				go.layer = LayerMask.NameToLayer("Spawner");
				SphereCollider sphere = go.AddComponent<SphereCollider>();
				sphere.isTrigger = true;
				sphere.radius = kind == TGSpawner.ObjectToSpawnTypes.CityBuildings ? 2000f : 4000f;
				go.AddComponent<TGSpawner>().ObjectToSpawn = kind;
				if (kind == TGSpawner.ObjectToSpawnTypes.Terrain) go.AddComponent<TGTerrainSpawnerWithQuality>().multiplier = 2f;
			}
			return root;
		}

		/// <summary>A piece under Terrain/World/&lt;city&gt;/Prefabs/: blank, but a building zone carries its buildings' data.</summary>
		static GameObject BuildWorldPiece(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			GameObject piece = Obj(name);
			if (!path.Contains("/Prefabs/Buildings/")) return piece;
			City city = Array.Find(Cities, c => path.StartsWith("Terrain/World/" + c.key + "/"));
			Vector3 at = ZonePosition(city);
			TGCityBuildingsData data = piece.AddComponent<TGCityBuildingsData>();
			data.largeBuildingsInfos = new List<float>();
			data.largeMeshNames = new List<int>();
			data.smallBuildingsInfos = new List<float>();
			data.smallMeshNames = new List<int>();
			for (int i = 0; i < BuildingMeshes.Length; i++)
			{
				bool large = i % 2 == 1;
				(large ? data.largeBuildingsInfos : data.smallBuildingsInfos).AddRange(new[] { at.x + i * 60f, 0f, at.z, 0f, i * 30f, 0f, 1f, 1f, 1f });
				(large ? data.largeMeshNames : data.smallMeshNames).Add(BuildingMeshes[i]);
			}
			return piece;
		}

		/// <summary>Where the city's building zone lies: beside its first airport (TNCM, KLAS).</summary>
		static Vector3 ZonePosition(City city)
		{
			return city.key == "saintmartin" ? city.WorldPosition(18.052f, -63.11f) : city.WorldPosition(36.09f, -115.16f);
		}

		/// <summary>The city's parts that the spawners meet: terrain tiles, a building zone, and each airport's
		/// volume with a child for each of its runways, sized along it.</summary>
		static void BuildWorldVolumes(City city, GameObject root)
		{
			Transform terrain = Obj(city.name + "Terrain", root.transform).transform;
			float tileX = city.worldX / TerrainTiles, tileZ = city.worldY / TerrainTiles;
			for (int i = 0; i < TerrainTiles; i++)
				for (int j = 0; j < TerrainTiles; j++)
				{
					GameObject tile = Obj("Tile_" + i + "_" + j, terrain);
					tile.transform.position = new Vector3((i + 0.5f) * tileX - city.worldX / 2f, 0f, (j + 0.5f) * tileZ - city.worldY / 2f);
					Volume(tile, new Vector3(tileX, 0f, tileZ));
				}
			GameObject zone = Obj("Zone_0", Obj(city.name + "Buildings", root.transform).transform);
			zone.transform.position = ZonePosition(city);
			Volume(zone, new Vector3(1000f, 0f, 1000f));

			foreach (AirportData airport in root.GetComponentsInChildren<AirportData>())
			{
				airport.HasBuildings = airport.HasLines = airport.HasRunways = airport.HasTarmac = true;
				Bounds bounds = new Bounds(airport.transform.position, Vector3.zero);
				for (int i = 0; i + 1 < airport.Positions.Length; i += 2)
				{
					Vector3 a = airport.Positions[i], b = airport.Positions[i + 1];
					bounds.Encapsulate(a);
					bounds.Encapsulate(b);
					GameObject runway = Obj("Runway_" + (i / 2), airport.transform);
					runway.transform.position = (a + b) / 2f;
					runway.transform.rotation = airport.Rotations[i];
					Volume(runway, new Vector3(Vector3.Distance(a, b), 0f, 45f));
				}
				Volume(airport.gameObject, bounds.size + new Vector3(600f, 0f, 600f)).center = bounds.center - airport.transform.position + new Vector3(0f, -1f, 0f);
			}
		}
	}
}
