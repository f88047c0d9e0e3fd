using System.Collections.Generic;
using UnityEngine;

public class TGCityBuildingsSpawner
{
  private Dictionary<int, string> buildingNames;

  private Dictionary<string, int> buildingIndexByName;

  private int toSpawnIndex;

  private List<BuildingInfo> buildingsToSpawn;
    private Dictionary<int, int> spawnedBuildingCount;
  private Dictionary<int, List<GameObject>> buildingpools;

  private int maxBuildingsPerPool;

  private int maxBuildingsAllPools;
  private int buildingscount;

    private GameObject[] prefabs;

  private Transform buildingTransform;

  private Transform parentTransform;

  private Transform childTransform;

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

        public int name;

        public Transform parent;
    }

    public TGCityBuildingsSpawner()
  {
    Dictionary<int,string> dictionary = new Dictionary<int, string>();
    dictionary.Add(0, "antena03");
    dictionary.Add(1, "antenaradar");
    dictionary.Add(2, "caixadaguafina");
    dictionary.Add(3, "caixadaguagrossa");
    dictionary.Add(4, "casacinza");
    dictionary.Add(5, "casatijolotetocinza");
    dictionary.Add(6, "casatijolotetocinza_1");
    dictionary.Add(7, "casatijolotetoverm");
    dictionary.Add(8, "casatijolotetoverm_1");
    dictionary.Add(9, "cisterna");
    dictionary.Add(10, "container");
    dictionary.Add(11, "feno");
    dictionary.Add(12, "feno_1");
    dictionary.Add(13, "TREE02_LOD01");
    dictionary.Add(14, "ANTENA_ARMMETAL");
    dictionary.Add(15, "ANTENA_CILIND");
    dictionary.Add(16, "casinhapredioclaro01");
    dictionary.Add(17, "casinhaquadradab02");
    dictionary.Add(18, "casinhaquadradinhaverm02");
    dictionary.Add(19, "casinhatetobranco01");
    dictionary.Add(20, "casinhatetocinzamet01");
    dictionary.Add(21, "casinhatetoescvermelho02");
    dictionary.Add(22, "casinhatijolinha02");
    dictionary.Add(23, "IndexBuilding");
    dictionary.Add(24, "predinhocasapubli01");
    dictionary.Add(25, "prediobig4");
    dictionary.Add(26, "prediobig3002");
    dictionary.Add(27, "predioescuro02");
    dictionary.Add(28, "prediohorizontal02");
    dictionary.Add(29, "prediopreto01");
    dictionary.Add(30, "teto cinza telhado084");
    dictionary.Add(31, "teto vermlaranja");
    dictionary.Add(32, "tetobranco023");
    dictionary.Add(33, "tetometalico02");
    dictionary.Add(34, "antenagrade");
    dictionary.Add(35, "Box051");
    dictionary.Add(36, "casaquadradatetoescuro001");
    dictionary.Add(37, "casinhaclara01");
    dictionary.Add(38, "igreja");
    dictionary.Add(39, "praiaazul04");
    dictionary.Add(40, "predinhobaixo01");
    dictionary.Add(41, "predinhoclaro02");
    dictionary.Add(42, "predinhotijolinho01");
    dictionary.Add(43, "predinhoverm");
    dictionary.Add(44, "prediobig3046");
    dictionary.Add(45, "prediobig3054");
    dictionary.Add(46, "prediobig3057");
    dictionary.Add(47, "prediobig3191");
    dictionary.Add(48, "predioconstru1");
    dictionary.Add(49, "predioconstrub");
    dictionary.Add(50, "predioespelhado");
    dictionary.Add(51, "predioespelhadob01");
    dictionary.Add(52, "predioespelhadod01");
    dictionary.Add(53, "predioespelhadoe01");
    dictionary.Add(54, "predioespelhadof02");
    dictionary.Add(55, "quadradatetoclaro");
    dictionary.Add(56, "teto vermelho173");
    dictionary.Add(57, "tetocinzaclaro091");
    dictionary.Add(58, "tetometalico02_1");
    this.buildingNames = dictionary;
    Dictionary<string,int> dictionary2 = new Dictionary<string, int>();
    dictionary2.Add("antena03", 0);
    dictionary2.Add("antenaradar", 1);
    dictionary2.Add("caixadaguafina", 2);
    dictionary2.Add("caixadaguagrossa", 3);
    dictionary2.Add("casacinza", 4);
    dictionary2.Add("casatijolotetocinza", 5);
    dictionary2.Add("casatijolotetocinza_1", 6);
    dictionary2.Add("casatijolotetoverm", 7);
    dictionary2.Add("casatijolotetoverm_1", 8);
    dictionary2.Add("cisterna", 9);
    dictionary2.Add("container", 10);
    dictionary2.Add("feno", 11);
    dictionary2.Add("feno_1", 12);
    dictionary2.Add("TREE02_LOD01", 13);
    dictionary2.Add("ANTENA_ARMMETAL", 14);
    dictionary2.Add("ANTENA_CILIND", 15);
    dictionary2.Add("casinhapredioclaro01", 16);
    dictionary2.Add("casinhaquadradab02", 17);
    dictionary2.Add("casinhaquadradinhaverm02", 18);
    dictionary2.Add("casinhatetobranco01", 19);
    dictionary2.Add("casinhatetocinzamet01", 20);
    dictionary2.Add("casinhatetoescvermelho02", 21);
    dictionary2.Add("casinhatijolinha02", 22);
    dictionary2.Add("IndexBuilding", 23);
    dictionary2.Add("predinhocasapubli01", 24);
    dictionary2.Add("prediobig4", 25);
    dictionary2.Add("prediobig3002", 26);
    dictionary2.Add("predioescuro02", 27);
    dictionary2.Add("prediohorizontal02", 28);
    dictionary2.Add("prediopreto01", 29);
    dictionary2.Add("teto cinza telhado084", 30);
    dictionary2.Add("teto vermlaranja", 31);
    dictionary2.Add("tetobranco023", 32);
    dictionary2.Add("tetometalico02", 33);
    dictionary2.Add("antenagrade", 34);
    dictionary2.Add("Box051", 35);
    dictionary2.Add("casaquadradatetoescuro001", 36);
    dictionary2.Add("casinhaclara01", 37);
    dictionary2.Add("igreja", 38);
    dictionary2.Add("praiaazul04", 39);
    dictionary2.Add("predinhobaixo01", 40);
    dictionary2.Add("predinhoclaro02", 41);
    dictionary2.Add("predinhotijolinho01", 42);
    dictionary2.Add("predinhoverm", 43);
    dictionary2.Add("prediobig3046", 44);
    dictionary2.Add("prediobig3054", 45);
    dictionary2.Add("prediobig3057", 46);
    dictionary2.Add("prediobig3191", 47);
    dictionary2.Add("predioconstru1", 48);
    dictionary2.Add("predioconstrub", 49);
    dictionary2.Add("predioespelhado", 50);
    dictionary2.Add("predioespelhadob01", 51);
    dictionary2.Add("predioespelhadod01", 52);
    dictionary2.Add("predioespelhadoe01", 53);
    dictionary2.Add("predioespelhadof02", 54);
    dictionary2.Add("quadradatetoclaro", 55);
    dictionary2.Add("teto vermelho173", 56);
    dictionary2.Add("tetocinzaclaro091", 57);
    dictionary2.Add("tetometalico02_1", 58);
    this.buildingIndexByName = dictionary2;
    this.maxBuildingsPerPool = 2147483647;
    this.maxBuildingsAllPools = 2147483647;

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
          this.maxBuildingsPerPool = 2147483647;
          this.maxBuildingsAllPools = 2147483647;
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

    for (int i = 0; i < this.buildingNames.Count; i++)
    {
      this.spawnedBuildingCount.Add(i, 0);
      this.buildingpools.Add(i, new List<GameObject>());
    }

    this.prefabs = new GameObject[this.buildingNames.Count];

    for (int j = 0; j < this.prefabs.Length; j++)
    {
      this.prefabs[j] = Resources.Load<GameObject>("Terrain/IndividualPrefabs/" + this.buildingNames[j]);
    }

    this.buildingscount = 0;
  }

  public void SpawnBuilding()
  {
    if (this.buildingsToSpawn.Count <= 0) return;
    this.toSpawnIndex = Random.Range(0, this.buildingsToSpawn.Count);

    if (this.buildingsToSpawn[this.toSpawnIndex].parent != null)
    {
      GameObject result = null;

      if (this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name].Count > 0)
      {
        result = this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name][0];
        result.SetActive(true);
        this.buildingpools[this.buildingsToSpawn[this.toSpawnIndex].name].RemoveAt(0);
      }else if (this.spawnedBuildingCount[this.buildingsToSpawn[this.toSpawnIndex].name] < this.maxBuildingsPerPool && this.buildingscount < this.maxBuildingsAllPools)
      {
        result = (GameObject)Object.Instantiate(this.prefabs[this.buildingsToSpawn[this.toSpawnIndex].name]);
        result.name = this.prefabs[this.buildingsToSpawn[this.toSpawnIndex].name].name;
        Dictionary<int,int> dictionary = this.spawnedBuildingCount;
        int key = this.buildingsToSpawn[this.toSpawnIndex].name;
        dictionary[key]++;
        this.buildingscount++;
      }

      if (result != null)
      {
        this.buildingTransform = result.transform;
        this.buildingTransform.position = new Vector3(this.buildingsToSpawn[this.toSpawnIndex].posX, this.buildingsToSpawn[this.toSpawnIndex].posY, this.buildingsToSpawn[this.toSpawnIndex].posZ) - TGGameManager.Instance.worldOffset;

        if (this.buildingsToSpawn[this.toSpawnIndex].name == 13)
        {
          this.buildingTransform.rotation = Quaternion.Euler(this.buildingsToSpawn[this.toSpawnIndex].rotX, Random.Range(0f, 359f), this.buildingsToSpawn[this.toSpawnIndex].rotZ);
        }else
        {
          this.buildingTransform.rotation = Quaternion.Euler(this.buildingsToSpawn[this.toSpawnIndex].rotX, this.buildingsToSpawn[this.toSpawnIndex].rotY, this.buildingsToSpawn[this.toSpawnIndex].rotZ);
        }

        this.buildingTransform.SetParent( this.buildingsToSpawn[this.toSpawnIndex].parent, true);
        this.buildingTransform.localScale = new Vector3(this.buildingsToSpawn[this.toSpawnIndex].scaleX, this.buildingsToSpawn[this.toSpawnIndex].scaleY, this.buildingsToSpawn[this.toSpawnIndex].scaleZ);
      }
    }

    this.buildingsToSpawn.RemoveAt(this.toSpawnIndex);
  }

  public void DespawnBuildings(GameObject parent)
  {
    this.parentTransform = parent.transform;

    for (int i = this.parentTransform.childCount - 1; i > -1; i--)
    {
      this.childTransform = this.parentTransform.GetChild(i);
      this.buildingpools[this.buildingIndexByName[this.childTransform.name]].Add(this.childTransform.gameObject);
      this.childTransform.SetParent(null);
      this.childTransform.gameObject.SetActive(false);
    }
  }

    public void AddBuildingToSpawn(TGCityBuildingsData buildingsData, Transform parent)
    {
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
