/*
 * Loads the mission list on Start. Built-in missions come from a text asset split on "--- MISSION
 * ---" markers. Custom missions come from CustomMissions.bytes in the persistent data folder and
 * are placed at the front of the list. Each non-blank block becomes one FlightMission.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public class FlightMissionManager : MonoBehaviour
{
    public TextAsset missionTxtFile;
    public List<FlightMission> missions;

    public string customMissionFileName;

    public void Start()
    {        
        // Must be set before ParseCustomMissionsFile runs, and ParseMissionsFile must first create
        // the list that the custom missions are inserted into.
        customMissionFileName = Path.Combine(Application.persistentDataPath, "CustomMissions.bytes");

        ParseMissionsFile();

        ParseCustomMissionsFile();
    }

    private void ParseMissionsFile()
    {
        string[] missionStrings = missionTxtFile.text.Split(new string[] { "--- MISSION ---" }, System.StringSplitOptions.None);
        // The capacity is only a hint; text before the first marker gives a blank block, which
        // ParseMissionBlock skips.
        missions = new List<FlightMission>(missionStrings.Length - 1);

        foreach (string s in missionStrings)
        {
            ParseMissionBlock(s.Trim());
        }
    }

    private void ParseMissionBlock(string missionString)
    {
        if (missionString.Trim().Length > 0)
        {
            FlightMission newMission = new FlightMission(missionString, FlightMission.MissionTypes.Default);
            missions.Add(newMission);            
        }
    }

    private void ParseCustomMissionsFile()
    {
        if (File.Exists(customMissionFileName))
        {
            List<FlightMission> customMissions = new List<FlightMission>();

            StreamReader file = new StreamReader(customMissionFileName);
            string missionString = string.Empty;

            // Lines collect into the current block until a marker line closes it. For example,
            // marker, A, B, marker, C gives the blocks "A\nB\n" and "C\n".
            while (file.Peek() != -1)
            {
                string line = file.ReadLine();

                if (line.Contains("--- MISSION ---"))
                {
                    if (missionString.Trim() != string.Empty)
                    {
                        customMissions.Add(new FlightMission(missionString, FlightMission.MissionTypes.Custom));
                        missionString = string.Empty;
                    }
                }
                else
                {
                    missionString += line + "\n";
                }
            }
            file.Close();

            // The last block has no closing marker, so it is added after the loop.
            if (missionString.Trim() != string.Empty)
            {
                customMissions.Add(new FlightMission(missionString, FlightMission.MissionTypes.Custom));
            }

            // Index 0 puts the custom missions before all built-in ones.
            this.missions.InsertRange(0, customMissions);
        }
    }
}
