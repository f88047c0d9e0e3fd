/*
 * Streams pooled city buildings into the scene one at a time. AddBuildingToSpawn unpacks a
 * TGCityBuildingsData component into a list of pending placements tied to a parent transform. Each
 * SpawnBuilding call takes one random pending entry and either reuses a deactivated instance from
 * that kind's pool or instantiates a new one from a Resources prefab, within caps set by the
 * quality level. DespawnBuildings returns a parent's children to their pools. The name tables,
 * pools, counts and prefabs all share one integer kind index.
 */
using System.Collections.Generic;
using UnityEngine;

public class TGCityBuildingsSpawner
{
  /// <summary>
  /// Maps a kind index to a prefab name; it is read only in the constructor, to load prefabs and
  /// size the collections.
  /// </summary>
  private Dictionary<int, string> buildingNames;

  /// <summary>
  /// The inverse of buildingNames, which DespawnBuildings uses to recover a child's kind from its
  /// GameObject name; the two tables must stay in step.
  /// </summary>
  private Dictionary<string, int> buildingIndexByName;

  private int toSpawnIndex;

  /// <summary>
  /// Placements waiting to be spawned; their order has no effect because SpawnBuilding draws from
  /// the list at random.
  /// </summary>
  private List<BuildingInfo> buildingsToSpawn;
    /// <summary>
    /// Per kind, how many instances have been instantiated. Reusing a pooled instance leaves it
    /// unchanged, and it is never decremented.
    /// </summary>
    private Dictionary<int, int> spawnedBuildingCount;
  /// <summary>
  /// Per kind, deactivated instances ready for reuse, filled by DespawnBuildings.
  /// </summary>
  private Dictionary<int, List<GameObject>> buildingpools;

  /// <summary>
  /// Cap on instances created for a single kind, checked against spawnedBuildingCount.
  /// </summary>
  private int maxBuildingsPerPool;

  /// <summary>
  /// Cap on instances created across all kinds, checked against buildingscount.
  /// </summary>
  private int maxBuildingsAllPools;
  /// <summary>
  /// Total instances ever instantiated; despawning does not lower it.
  /// </summary>
  private int buildingscount;

    private GameObject[] prefabs;

  private Transform buildingTransform;

  private Transform parentTransform;

  private Transform childTransform;

    /// <summary>
    /// One pending placement: the position before the world offset is subtracted, the Euler
    /// rotation in degrees, the local scale and the target parent.
    /// </summary>
    struct BuildingInfo {
        public float posX;
        public float posY;
        public float posZ;
        public float rotX;
        public float rotY;
        public float rotZ;
        public float scaleX;
        public float scaleY;
        public float scaleZ;

        /// <summary>
        /// A kind index into prefabs, pools and counts, not a string.
        /// </summary>
        public int name;

        /// <summary>
        /// A null parent makes SpawnBuilding drop the entry without spawning anything.
        /// </summary>
        public Transform parent;
    }

    /// <summary>
    /// Builds the name tables, picks the caps from the quality level, creates an empty pool and a
    /// zero count for each kind, and loads every prefab.
    /// </summary>
    public TGCityBuildingsSpawner()
  {
    // The keys run from 0 to 58 without gaps, because later loops treat index i below Count as a
    // valid key.
    Dictionary<int,string> names = new Dictionary<int, string>();
    names.Add(0, "antena03");
    names.Add(1, "antenaradar");
    names.Add(2, "caixadaguafina");
    names.Add(3, "caixadaguagrossa");
    names.Add(4, "casacinza");
    names.Add(5, "casatijolotetocinza");
    names.Add(6, "casatijolotetocinza_1");
    names.Add(7, "casatijolotetoverm");
    names.Add(8, "casatijolotetoverm_1");
    names.Add(9, "cisterna");
    names.Add(10, "container");
    names.Add(11, "feno");
    names.Add(12, "feno_1");
    names.Add(13, "TREE02_LOD01");
    names.Add(14, "ANTENA_ARMMETAL");
    names.Add(15, "ANTENA_CILIND");
    names.Add(16, "casinhapredioclaro01");
    names.Add(17, "casinhaquadradab02");
    names.Add(18, "casinhaquadradinhaverm02");
    names.Add(19, "casinhatetobranco01");
    names.Add(20, "casinhatetocinzamet01");
    names.Add(21, "casinhatetoescvermelho02");
    names.Add(22, "casinhatijolinha02");
    names.Add(23, "IndexBuilding");
    names.Add(24, "predinhocasapubli01");
    names.Add(25, "prediobig4");
    names.Add(26, "prediobig3002");
    names.Add(27, "predioescuro02");
    names.Add(28, "prediohorizontal02");
    names.Add(29, "prediopreto01");
    names.Add(30, "teto cinza telhado084");
    names.Add(31, "teto vermlaranja");
    names.Add(32, "tetobranco023");
    names.Add(33, "tetometalico02");
    names.Add(34, "antenagrade");
    names.Add(35, "Box051");
    names.Add(36, "casaquadradatetoescuro001");
    names.Add(37, "casinhaclara01");
    names.Add(38, "igreja");
    names.Add(39, "praiaazul04");
    names.Add(40, "predinhobaixo01");
    names.Add(41, "predinhoclaro02");
    names.Add(42, "predinhotijolinho01");
    names.Add(43, "predinhoverm");
    names.Add(44, "prediobig3046");
    names.Add(45, "prediobig3054");
    names.Add(46, "prediobig3057");
    names.Add(47, "prediobig3191");
    names.Add(48, "predioconstru1");
    names.Add(49, "predioconstrub");
    names.Add(50, "predioespelhado");
    names.Add(51, "predioespelhadob01");
    names.Add(52, "predioespelhadod01");
    names.Add(53, "predioespelhadoe01");
    names.Add(54, "predioespelhadof02");
    names.Add(55, "quadradatetoclaro");
    names.Add(56, "teto vermelho173");
    names.Add(57, "tetocinzaclaro091");
    names.Add(58, "tetometalico02_1");
    this.buildingNames = names;
    Dictionary<string,int> indexByName = new Dictionary<string, int>();
    indexByName.Add("antena03", 0);
    indexByName.Add("antenaradar", 1);
    indexByName.Add("caixadaguafina", 2);
    indexByName.Add("caixadaguagrossa", 3);
    indexByName.Add("casacinza", 4);
    indexByName.Add("casatijolotetocinza", 5);
    indexByName.Add("casatijolotetocinza_1", 6);
    indexByName.Add("casatijolotetoverm", 7);
    indexByName.Add("casatijolotetoverm_1", 8);
    indexByName.Add("cisterna", 9);
    indexByName.Add("container", 10);
    indexByName.Add("feno", 11);
    indexByName.Add("feno_1", 12);
    indexByName.Add("TREE02_LOD01", 13);
    indexByName.Add("ANTENA_ARMMETAL", 14);
    indexByName.Add("ANTENA_CILIND", 15);
    indexByName.Add("casinhapredioclaro01", 16);
    indexByName.Add("casinhaquadradab02", 17);
    indexByName.Add("casinhaquadradinhaverm02", 18);
    indexByName.Add("casinhatetobranco01", 19);
    indexByName.Add("casinhatetocinzamet01", 20);
    indexByName.Add("casinhatetoescvermelho02", 21);
    indexByName.Add("casinhatijolinha02", 22);
    indexByName.Add("IndexBuilding", 23);
    indexByName.Add("predinhocasapubli01", 24);
    indexByName.Add("prediobig4", 25);
    indexByName.Add("prediobig3002", 26);
    indexByName.Add("predioescuro02", 27);
    indexByName.Add("prediohorizontal02", 28);
    indexByName.Add("prediopreto01", 29);
    indexByName.Add("teto cinza telhado084", 30);
    indexByName.Add("teto vermlaranja", 31);
    indexByName.Add("tetobranco023", 32);
    indexByName.Add("tetometalico02", 33);
    indexByName.Add("antenagrade", 34);
    indexByName.Add("Box051", 35);
    indexByName.Add("casaquadradatetoescuro001", 36);
    indexByName.Add("casinhaclara01", 37);
    indexByName.Add("igreja", 38);
    indexByName.Add("praiaazul04", 39);
    indexByName.Add("predinhobaixo01", 40);
    indexByName.Add("predinhoclaro02", 41);
    indexByName.Add("predinhotijolinho01", 42);
    indexByName.Add("predinhoverm", 43);
    indexByName.Add("prediobig3046", 44);
    indexByName.Add("prediobig3054", 45);
    indexByName.Add("prediobig3057", 46);
    indexByName.Add("prediobig3191", 47);
    indexByName.Add("predioconstru1", 48);
    indexByName.Add("predioconstrub", 49);
    indexByName.Add("predioespelhado", 50);
    indexByName.Add("predioespelhadob01", 51);
    indexByName.Add("predioespelhadod01", 52);
    indexByName.Add("predioespelhadoe01", 53);
    indexByName.Add("predioespelhadof02", 54);
    indexByName.Add("quadradatetoclaro", 55);
    indexByName.Add("teto vermelho173", 56);
    indexByName.Add("tetocinzaclaro091", 57);
    indexByName.Add("tetometalico02_1", 58);
    this.buildingIndexByName = indexByName;
    this.maxBuildingsPerPool = int.MaxValue;
    this.maxBuildingsAllPools = int.MaxValue;

    // Example: quality level 2 allows 10 instances of each kind and 100 in total, and level 5 is
    // unlimited. Level 0, or any level above 5, sets both caps to 0, so no new instance is ever
    // created.
    switch (QualitySettings.GetQualityLevel())
    {
      case 1:{
          this.maxBuildingsPerPool = 5;
          this.maxBuildingsAllPools = 50;
          break;
      }

      case 2:{
          this.maxBuildingsPerPool = 10;
          this.maxBuildingsAllPools = 100;
          break;
      }

      case 3:{
          this.maxBuildingsPerPool = 15;
          this.maxBuildingsAllPools = 150;
          break;
      }

      case 4:{
          this.maxBuildingsPerPool = 20;
          this.maxBuildingsAllPools = 200;
          break;
      }

      case 5:{
          this.maxBuildingsPerPool = int.MaxValue;
          this.maxBuildingsAllPools = int.MaxValue;
          break;
      }

      default:{
          this.maxBuildingsPerPool = 0;
          this.maxBuildingsAllPools = 0;
          break;
      }
    }

    this.buildingsToSpawn = new List<BuildingInfo>();
    this.spawnedBuildingCount = new Dictionary<int, int>();
    this.buildingpools = new Dictionary<int, List<GameObject>>();

    // Each kind gets its pool and count up front, so the dictionary lookups in SpawnBuilding find
    // every index from 0 to 58.
    for (int i = 0; i < this.buildingNames.Count; i++)
    {
      this.spawnedBuildingCount.Add(i, 0);
      this.buildingpools.Add(i, new List<GameObject>());
    }

    this.prefabs = new GameObject[this.buildingNames.Count];

    for (int j = 0; j < this.prefabs.Length; j++)
    {
      // Resources.Load returns null when no asset exists at this path.
      this.prefabs[j] = Resources.Load<GameObject>("Terrain/IndividualPrefabs/" + this.buildingNames[j]);
    }

    this.buildingscount = 0;
  }

  /// <summary>
  /// Handles at most one pending entry per call, and removes that entry whether or not a building
  /// appears.
  /// </summary>
  public void SpawnBuilding()
  {
    if (this.buildingsToSpawn.Count <= 0) return;
    // The integer form of Random.Range excludes the upper bound, so for five entries the index is
    // 0 to 4.
    this.toSpawnIndex = Random.Range(0, this.buildingsToSpawn.Count);

    if (this.buildingsToSpawn[this.toSpawnIndex].parent != null)
    {
      GameObject result = null;

      // A pooled instance is preferred: the first one is taken, reactivated and removed from the
      // pool.
      if (this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name].Count > 0)
      {
        result = this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name][0];
        result.SetActive(true);
        this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name].RemoveAt(0);
      }else if (this.spawnedBuildingCount[this.buildingsToSpawn[this.toSpawnIndex].name] < this.maxBuildingsPerPool && this.buildingscount < this.maxBuildingsAllPools)
      {
        // A new instance is created only while both the per-kind cap and the global cap allow it.
        // Otherwise result stays null and the entry is dropped.
        result = Object.Instantiate(this.prefabs[this.buildingsToSpawn[this.toSpawnIndex].name]);
        // Instantiate adds "(Clone)" to the name. Resetting it to the prefab name lets
        // DespawnBuildings look up the kind in buildingIndexByName.
        result.name = this.prefabs[this.buildingsToSpawn[this.toSpawnIndex].name].name;
        this.spawnedBuildingCount[this.buildingsToSpawn[this.toSpawnIndex].name]++;
        this.buildingscount++;
      }

      if (result != null)
      {
        this.buildingTransform = result.transform;
        // Stored positions are absolute. Subtracting the current world offset moves them into the
        // shifted frame; for example, posX 5000 with an offset x of 4000 places the building at x
        // 1000.
        this.buildingTransform.position = new Vector3(this.buildingsToSpawn[this.toSpawnIndex].posX, this.buildingsToSpawn[this.toSpawnIndex].posY, this.buildingsToSpawn[this.toSpawnIndex].posZ) - TGGameManager.Instance.worldOffset;

        // Kind 13 ignores its stored yaw and gets a random one between 0 and 359 degrees; the
        // float form of Range includes both ends.
        if (this.buildingsToSpawn[this.toSpawnIndex].name == 13)
        {
          this.buildingTransform.rotation = Quaternion.Euler(this.buildingsToSpawn[this.toSpawnIndex].rotX, Random.Range(0f, 359f), this.buildingsToSpawn[this.toSpawnIndex].rotZ);
        }else
        {
          this.buildingTransform.rotation = Quaternion.Euler(this.buildingsToSpawn[this.toSpawnIndex].rotX, this.buildingsToSpawn[this.toSpawnIndex].rotY, this.buildingsToSpawn[this.toSpawnIndex].rotZ);
        }

        // worldPositionStays is true, so the world position and rotation just set survive the
        // change of parent.
        this.buildingTransform.SetParent( this.buildingsToSpawn[this.toSpawnIndex].parent, true);
        // Scale is applied after parenting, so the stored values act as a scale relative to the
        // parent.
        this.buildingTransform.localScale = new Vector3(this.buildingsToSpawn[this.toSpawnIndex].scaleX, this.buildingsToSpawn[this.toSpawnIndex].scaleY, this.buildingsToSpawn[this.toSpawnIndex].scaleZ);
      }
    }

    // This runs on every path, including a null parent or a reached cap, so a skipped entry is
    // never retried.
    this.buildingsToSpawn.RemoveAt(this.toSpawnIndex);
  }

  /// <summary>
  /// Detaches every child of parent, deactivates it and adds it to its kind's pool. Each child's
  /// name must be a key of buildingIndexByName, or the lookup throws KeyNotFoundException.
  /// </summary>
  public void DespawnBuildings(GameObject parent)
  {
    this.parentTransform = parent.transform;

    // The loop walks down from the last child because SetParent(null) removes the child and shifts
    // later indices; counting upward would skip children.
    for (int i = this.parentTransform.childCount - 1; i > -1; i--)
    {
      this.childTransform = this.parentTransform.GetChild(i);
      this.buildingpools[this.buildingIndexByName[this.childTransform.name]].Add(this.childTransform.gameObject);
      this.childTransform.SetParent(null);
      this.childTransform.gameObject.SetActive(false);
    }
  }

    /// <summary>
    /// Queues placements only and instantiates nothing. Each building takes nine consecutive
    /// floats: position x, y, z, then rotation x, y, z, then scale x, y, z.
    /// </summary>
    public void AddBuildingToSpawn(TGCityBuildingsData buildingsData, Transform parent)
    {
        // Example: i = 18 is the third building, which reads floats 18 to 26 and mesh index
        // largeMeshNames[2]. The float count should be a multiple of nine, with one mesh entry per
        // building.
        for (int i = 0; i < buildingsData.largeBuildingsInfos.Count; i += 9)
        {
            this.buildingsToSpawn.Add(new BuildingInfo()
            {
                posX = buildingsData.largeBuildingsInfos[i],
                posY = buildingsData.largeBuildingsInfos[i + 1],
                posZ = buildingsData.largeBuildingsInfos[i + 2],
                rotX = buildingsData.largeBuildingsInfos[i + 3],
                rotY = buildingsData.largeBuildingsInfos[i + 4],
                rotZ = buildingsData.largeBuildingsInfos[i + 5],
                scaleX = buildingsData.largeBuildingsInfos[i + 6],
                scaleY = buildingsData.largeBuildingsInfos[i + 7],
                scaleZ = buildingsData.largeBuildingsInfos[i + 8],
                name = buildingsData.largeMeshNames[i / 9],
                parent = parent
            });
        }

        // Small buildings use the same nine-float layout and join the same pending list, so
        // SpawnBuilding handles both sizes alike.
        for (int j = 0; j < buildingsData.smallBuildingsInfos.Count; j += 9)
        {
            this.buildingsToSpawn.Add(new BuildingInfo()
            {
                posX = buildingsData.smallBuildingsInfos[j],
                posY = buildingsData.smallBuildingsInfos[j + 1],
                posZ = buildingsData.smallBuildingsInfos[j + 2],
                rotX = buildingsData.smallBuildingsInfos[j + 3],
                rotY = buildingsData.smallBuildingsInfos[j + 4],
                rotZ = buildingsData.smallBuildingsInfos[j + 5],
                scaleX = buildingsData.smallBuildingsInfos[j + 6],
                scaleY = buildingsData.smallBuildingsInfos[j + 7],
                scaleZ = buildingsData.smallBuildingsInfos[j + 8],
                name = buildingsData.smallMeshNames[j / 9],
                parent = parent
            });
        }
    }
}
