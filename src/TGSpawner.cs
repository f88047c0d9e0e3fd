/*
 * Loads and instantiates prefabs for world tiles or airports when their colliders enter this
 * trigger, and destroys them when they leave. Each spawner handles one ObjectToSpawn type, and
 * Awake picks the name suffix for it. That suffix builds the Resources path and later matches
 * spawned objects on exit. Spawned objects are kept in a list and renamed to their prefab name so
 * OnTriggerExit can find them. City buildings are also registered with and removed from the game
 * manager's building spawner, and runways get lights added under them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TGSpawner : MonoBehaviour
{
    public enum ObjectToSpawnTypes
    {
        Terrain,
        CityBuildings,
        AirportBuildings,
        Tarmac,
        Runways,
        Lines
    }
    public ObjectToSpawnTypes ObjectToSpawn;
    private string ObjectToSpawnSufix;

    private List<GameObject> spawned;
    /// <summary>
    /// Static, so every runway spawner shares one loaded lights prefab.
    /// </summary>
    private static GameObject lightsPrefab;

    private void Awake()
    {
        spawned = new List<GameObject>();
        switch (ObjectToSpawn)
        {
            case ObjectToSpawnTypes.AirportBuildings:
                ObjectToSpawnSufix = "_Buildings";
                break;
            case ObjectToSpawnTypes.CityBuildings:
                ObjectToSpawnSufix = "_CityBuildings";
                break;
            case ObjectToSpawnTypes.Lines:
                ObjectToSpawnSufix = "_Lines";
                break;
            case ObjectToSpawnTypes.Runways:
                ObjectToSpawnSufix = "_Runway";
                // Loaded once by the first Runways spawner to wake, and later ones reuse it.
                if (lightsPrefab == null)
                {
                    lightsPrefab = Resources.Load<GameObject>("SpriteLights2017");
                }
                break;
            case ObjectToSpawnTypes.Tarmac:
                ObjectToSpawnSufix = "_Tarmac";
                break;
            case ObjectToSpawnTypes.Terrain:
                ObjectToSpawnSufix = "_Terrain";
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        AirportData otherAirportData = other.GetComponent<AirportData>();
        bool proceed = false;
        // A collider without AirportData can only spawn terrain or city buildings, chosen by the
        // suffix of its parent's name. Every other type leaves proceed false.
        if (otherAirportData == null)
        {
            switch (ObjectToSpawn)
            {
                case ObjectToSpawnTypes.Terrain:
                    proceed = other.gameObject.transform.parent.name.EndsWith("Terrain");
                    break;
                case ObjectToSpawnTypes.CityBuildings:
                    proceed = other.gameObject.transform.parent.name.EndsWith("Buildings");
                    break;
            }
        }
        else
        {
            // A collider with AirportData spawns only the parts its flags allow; Terrain and
            // CityBuildings never spawn through this branch.
            switch (ObjectToSpawn)
            {
                case ObjectToSpawnTypes.AirportBuildings:
                    proceed = otherAirportData.HasBuildings;
                    break;
                case ObjectToSpawnTypes.Lines:
                    proceed = otherAirportData.HasLines;
                    break;
                case ObjectToSpawnTypes.Runways:
                    proceed = otherAirportData.HasRunways;
                    break;
                case ObjectToSpawnTypes.Tarmac:
                    proceed = otherAirportData.HasTarmac;
                    break;
                default:
                    break;
            }
        }



        if (proceed)
        {

            GameObject original;
            if (ObjectToSpawn == ObjectToSpawnTypes.CityBuildings)
            {
                // Example: a tile named X gives
                // "Terrain/World/<city>/Prefabs/Buildings/X_CityBuildings". The other types leave
                // out the Buildings folder.
                original = Resources.Load<GameObject>("Terrain/World/" + TGGameManager.cityName + "/Prefabs/Buildings/" + other.gameObject.name + ObjectToSpawnSufix);
            }
            else
            {
                original = Resources.Load<GameObject>("Terrain/World/" + TGGameManager.cityName + "/Prefabs/" + other.gameObject.name + ObjectToSpawnSufix);
            }

            // Passing false keeps the prefab's local transform relative to the collider object.
            spawned.Add(Instantiate(original, other.gameObject.transform, false) as GameObject);
            // Removes the "(Clone)" suffix that Instantiate adds, so the name equals the collider
            // name plus the suffix that OnTriggerExit looks for.
            spawned[spawned.Count - 1].name = original.name;
            if (ObjectToSpawn == ObjectToSpawnTypes.CityBuildings)
            {
                TGGameManager.Instance.cityBuildingsSpawner.AddBuildingToSpawn(spawned[spawned.Count - 1].GetComponent<TGCityBuildingsData>(), spawned[spawned.Count - 1].transform);
            }
            if (ObjectToSpawn == ObjectToSpawnTypes.Runways)
            {
                // Runs right after Add, so the last list entry is the runway object the lights
                // attach to.
                AddLights(otherAirportData, other.transform);
            }
        }
    }

    /// <summary>
    /// Runway lengths come from the "Runway_" children's box colliders in child order, and end
    /// points come from Positions in pairs. Pair i/2 goes with the (i/2)-th such child, so
    /// Positions needs an even length.
    /// </summary>
    private void AddLights(AirportData airportData, Transform parent)
    {
        List<float> sizeOfRunways = new List<float>();
        for (int j = 0; j < parent.transform.childCount; j++)
        {
            if (parent.transform.GetChild(j).gameObject.name.StartsWith("Runway_"))
            {
                BoxCollider tempBoxCollider = parent.transform.GetChild(j).GetComponent<BoxCollider>();
                float tempSize = tempBoxCollider.size.x;
                sizeOfRunways.Add(tempSize);
            }
        }

        for (int i = 0; i < airportData.Positions.Length; i += 2)
        {
            GameObject tempLights = Instantiate(lightsPrefab) as GameObject;
            tempLights.transform.SetParent(spawned[spawned.Count - 1].transform, false);
            // The light length is the collider's x size minus 15; a size of 3015 gives 3000.
            float temoLenght = sizeOfRunways[i / 2] - (15f);
            // After the world offset is removed, MoveTowards with a negative distance moves away
            // from the target, so each end is pushed outward past its own point by half the
            // length.
            Vector3 tempStartPos = Vector3.MoveTowards(airportData.Positions[i] - TGGameManager.Instance.worldOffset, airportData.Positions[i + 1] - TGGameManager.Instance.worldOffset, -(temoLenght / 2));
            Vector3 tempEndPos = Vector3.MoveTowards(airportData.Positions[i + 1] - TGGameManager.Instance.worldOffset, airportData.Positions[i] - TGGameManager.Instance.worldOffset, -(temoLenght / 2));

            GameObject tempObj = tempLights.GetComponent<RunwayLights>().init(airportData.Rotations[i], tempStartPos, tempEndPos, temoLenght);
            tempObj.transform.Translate(0, 0, -(temoLenght / 2), Space.Self);
            tempObj.transform.SetParent(spawned[spawned.Count - 1].transform, true);
            // The final world position is tempEndPos, set after reparenting.
            tempObj.transform.position = tempEndPos;
        }
    }
    private string tempRemove;
    void OnTriggerExit(Collider other)
    {
        // Rebuilds the name given at spawn time; only the first matching object is removed per
        // exit.
        tempRemove = other.gameObject.name + ObjectToSpawnSufix;
        for (int i = 0; i < spawned.Count; i++)
        {
            if (spawned[i].name == tempRemove)
            {

                if(spawned[i].name.EndsWith("_CityBuildings"))
                {
                    // City buildings are unregistered before their object is destroyed.
                    TGGameManager.Instance.cityBuildingsSpawner.DespawnBuildings(spawned[i]);
                }
                    Destroy(spawned[i]);
                spawned.RemoveAt(i);
                break;
            }
        }
    }
}
