/*
 * Stores building placement data: nine floats per building, plus one mesh kind index for each
 * building.
 */
using System.Collections.Generic;
using UnityEngine;

public class TGCityBuildingsData : MonoBehaviour {
  public List<float> largeBuildingsInfos;

  public List<float> smallBuildingsInfos;

  public List<int> largeMeshNames;

  public List<int> smallMeshNames;
}
