/*
 * When the scene starts, reads the assigned text asset and builds one AirplanesType per non-blank
 * line, splitting on newlines and trimming each; capacity is reserved for one less than the line
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirplanesTypeManager : MonoBehaviour
{

	public TextAsset airplanesTxtFile;
	
	public List<AirplanesType> airplanes;
	
	void Start ()
	{
		ParseAirplanesFile ();	
	}
	
	private void ParseAirplanesFile ()
	{
		string[] lines = airplanesTxtFile.text.Split ('\n');
		
		airplanes = new List<AirplanesType> (lines.Length - 1);
		
		foreach (string airplaneLine in lines) 
		{
			ParseAirplaneLine (airplaneLine.Trim());
		}
	}
	
	private void ParseAirplaneLine (string airplaneString)
	{	
		
		if (airplaneString.Trim().Length > 0) {
			
			AirplanesType airplane = new AirplanesType (airplaneString);
			airplanes.Add (airplane);
		}
	}
}
