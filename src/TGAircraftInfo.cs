/*
 * Holds descriptive data for one aircraft, set in the Inspector: names, livery lists, type, which
 * optional systems it has, wheel anchor transforms, sizes, and display strings for weights, speeds
 * and engines. TGAircraft reads aircraftType to select helicopter handling.
 */
using UnityEngine;

public class TGAircraftInfo : MonoBehaviour
{


	public TGAircraftInfo ()
	{
	}

	public string aircraftName;
	public string prefabName;
	public string family;
	public string[] liveryAirlines;
	public string[] liveryCargo;
	public bool isCargoAirplane;
	public TGAircraftBuilder.AircraftPadrao aircraftType;
	public bool haveGear;
	public bool haveSpoiler;
	public Transform posWheelFront;
	public Transform posWheelLeft;
	public Transform posWheelRight;
	public float aircraftSize;
	public float aircraftSizeWings;
	public int engineTypeImage;
	public string emptyWeight;
	public string maximumWeight;
	public string crusinSpeed;
	public string maximuSpeed;
	public string engineInfos;

	public string materialCabine;
	public string materialCabineOpacity;
}
