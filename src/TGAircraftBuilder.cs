using UnityEngine;
using System.Collections;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class TGAircraftBuilder : MonoBehaviour
{
	public enum AircraftPadrao{Cessna, Fighter, Jato, WW2, Helicopter}
	public enum EngineType{Helice2 = 0, Helice3 = 4, Helice4 = 1, Turbina = 2, TurbinaJato = 3, HeliceHelicopter = 5}

	public GameObject prefabAircraft;
    public GameObject prefabHelicopter;

	public bool executar = false;
	public TextAsset toCreate;
	[HideInInspector]public ArrayList textures;
	public string TODODir = "TODO";
    public string toSaveDir = "Aircraft_pro";

	// Update is called once per frame
	void Update ()
    {}
}
