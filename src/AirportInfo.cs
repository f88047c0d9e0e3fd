/*
 * Two serializable data holders: an AirportInfo owns a list of RunwayInfo entries, created empty
 * by the constructor so it is never null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class RunwayInfo
{
    public string FullNumber;
    public string Side;
    public int Number;
    public float Latitude;
    public float Longitude;
}

[System.Serializable]
public class AirportInfo
{
    public List<RunwayInfo> runways;

    public AirportInfo()
    {
        runways = new List<RunwayInfo>();
    }
}
