/*
 * Serializable record of one flight-school mission's settings. The constructor makes Description
 * and longDescription empty strings, while the other strings start as null and the ints as zero.
 */
using System;

[Serializable]
public class FlightSchoolMissionData
{
    public int id;
    public int parentID;
    public string Title;
    public string Airplane;
    public string AirplaneName;
    public string Description;
    public string city;
    public string from;
    public string to;
    public string fromRunway;
    public string toRunway;
    public string timeReward;
    public string moneyReward;
    public string longDescription;
    public string Path;
    public string livery;
    public string opacity;
    public int Depth;

    public FlightSchoolMissionData()
    {
        Description = string.Empty;
        longDescription = string.Empty;
    }
}
