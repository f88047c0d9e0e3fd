/// <summary>
/// Data for one route point that FlightMission builds from MISSION_ROUTE tokens.
/// </summary>
public class FlightMissionPoint
{
    public int index;
    public float latitude;
    public float longitude;
    public int type;
    public string city;
    public string name;
    public FlightMissionPoint() { }


}
