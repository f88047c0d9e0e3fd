/*
 * Parses one comma-separated catalogue line into a lowercased bundle key, a display name, an
 * alphanumeric lowercase identifier and a prefab name.
 */
using UnityEngine;

public class AirplanesType
{
	public string BUNDLE;
	public string AIRPLANE_NAME;
	public string AIRPLANE_PREFAB;
	public string AIRPLANE_SAFE_NAME;
	
	public AirplanesType (string airplaneType)
	{

		string[] vals = airplaneType.Trim ().Split (',');
		
		BUNDLE = vals [0].ToLower ().Trim ();
		AIRPLANE_NAME = vals [1];
		AIRPLANE_SAFE_NAME = SafeString (AIRPLANE_NAME);
		
		// Only the first space becomes a line break, so "Big Twin Jet" displays as "Big" over
		// "Twin Jet".
		for(int i = 0 ; i < AIRPLANE_NAME.Length;i++)
		{
			if(AIRPLANE_NAME[i] == ' ')
			{
				AIRPLANE_NAME = AIRPLANE_NAME.Remove(i,1);
				AIRPLANE_NAME = AIRPLANE_NAME.Insert(i,"\n");
				break;
			}
		}
		
		AIRPLANE_PREFAB = vals [2];
		System.GC.Collect ();
		
	}
	
	private string SafeString (string input)
	{
		string temp = input.ToLower ().Trim ();
		string str = string.Empty;
		
		char c;
		foreach (char t in temp) {
			c = t;
			
			// Anything outside a–z and 0–9 is dropped, e.g. "F-16 A" gives "f16a".
			if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'z')) {
				str += c;
				
			}
		}
		
		return str;
	}
}
