/*
 * Parses a mission text block of KEY = value lines into public fields. It turns the MISSION_ROUTE
 * line into a list of FlightMissionPoint and derives the cash and time rewards from
 * CALCULATED_DISTANCE. Lines are read in order, so the route needs FROM_ICAO and TO_ICAO earlier
 * in the text. The time reward needs BUNDLE earlier too, because its in-app entry supplies
 * maxdistance. The parameterless constructor gives an unlocked mission with no points list.
 */
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

public class FlightMission
{
    public int MISSION_INDEX;
    public string BUNDLE;
    public string FLIGHT_NUMBER;
    public string FLIGHT_HOUR;
    public string CITY;
    public string FROM_NAME;
    public string FROM_ICAO;
    public string FROM_RUNWAY_NUMBER;
    public string FROM_RUNWAY_OBJECT;
    public string TO_NAME;
    public string TO_ICAO;
    public string TO_RUNWAY_NUMBER;
    public string TO_RUNWAY_OBJECT;
    public string CASH_REWARD;
    public string TIME_REWARD;
    public string REAL_DISTANCE;
    public string GAME_DISTANCE;
    public MissionTypes MISSION_TYPE;
    public List<FlightMissionPoint> points;
    /// <summary>
    /// The cash reward equals the game distance times this; at 1 the reward is the distance itself.
    /// </summary>
    public const float cashMultiplier = 1;

    public enum MissionTypes
    {
        Default, Custom
    }

    /// <summary>
    /// The whole MISSION_ROUTE line, with the key included.
    /// </summary>
    public string routestring;
    public bool UNLOCKED;
    public FlightMission()
    {
        // Only this constructor sets UNLOCKED; the parsing constructor leaves it false, and here
        // points stays null.
        UNLOCKED = true;
    }
    public FlightMission(string missionString, MissionTypes missionType)
    {
        points = new List<FlightMissionPoint>();
        string[] lines = missionString.Split('\n');

        // Lines that match no key are skipped; a matched line without '=' throws from
        // GetLineValue.
        foreach (string line in lines)
        {
            if (line.StartsWith("INDEX"))
            {
                MISSION_INDEX = int.Parse(GetLineValue(line));
            }
            else if (line.StartsWith("BUNDLE"))
            {
                BUNDLE = GetLineValue(line);
            }
            else if (line.StartsWith("FLIGHT_NUMBER"))
            {
                FLIGHT_NUMBER = GetLineValue(line);
            }
            else if (line.StartsWith("CITY"))
            {
                CITY = GetLineValue(line);
            }
            else if (line.StartsWith("FROM_NAME"))
            {
                FROM_NAME = GetLineValue(line);
            }
            else if (line.StartsWith("FROM_ICAO"))
            {
                FROM_ICAO = GetLineValue(line);
            }
            else if (line.StartsWith("FROM_RUNWAY_NUMBER"))
            {
                FROM_RUNWAY_NUMBER = GetLineValue(line);
            }
            else if (line.StartsWith("FROM_RUNWAY_OBJECT"))
            {
                FROM_RUNWAY_OBJECT = GetLineValue(line);
            }
            else if (line.StartsWith("TO_NAME"))
            {
                TO_NAME = GetLineValue(line);
            }
            else if (line.StartsWith("TO_ICAO"))
            {
                TO_ICAO = GetLineValue(line);
            }
            else if (line.StartsWith("TO_RUNWAY_NUMBER"))
            {
                TO_RUNWAY_NUMBER = GetLineValue(line);
            }
            else if (line.StartsWith("TO_RUNWAY_OBJECT"))
            {
                TO_RUNWAY_OBJECT = GetLineValue(line);
            }
            else if (line.StartsWith("FLIGHT_HOUR"))
            {
                FLIGHT_HOUR = GetLineValue(line);
            }
            else if (line.StartsWith("MISSION_ROUTE"))
            {
                routestring = line;
                // Tokens after '=' are split on '#' with empties dropped. Example: "A|5:41.9:12.5"
                // contains ':' and becomes index 5, type 5, latitude 41.9, longitude 12.5, city
                // "A".
                string[] route = line.Split('=')[1].Trim().Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < route.Length; i++)
                {

                    if (route[i].Contains(":"))//lat lon
                    {

                        string city = route[i].Split('|')[0];
                        string[] parse = route[i].Split('|')[1].Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
                        // InvariantCulture makes '.' the decimal point whatever the device locale;
                        // index and type both come from the first number.
                        points.Add(new FlightMissionPoint() { index = int.Parse(parse[0]), latitude = float.Parse(parse[1], CultureInfo.InvariantCulture), longitude = float.Parse(parse[2], CultureInfo.InvariantCulture), type = int.Parse(parse[0]), city = city });
                    }
                    else//passage ou airport
                    {
                        // "Name|type" tokens: -1 is the departure named FROM_ICAO and -2 is the
                        // arrival named TO_ICAO; any other, such as "B|3", keeps index 3 with type
                        // 0 and an empty name.
                        string name = route[i].Split('|')[0];
                        int type = int.Parse(route[i].Split('|')[1]);

                        points.Add(new FlightMissionPoint()
                        {
                            index = type,
                            type = (type == -1 || type == -2) ? type : 0,
                            city = name,
                            name = (type == -1) ? FROM_ICAO : (type == -2) ? TO_ICAO : string.Empty
                        });
                    }
                }
            }
            else if (line.StartsWith("REAL_DISTANCE"))
            {
                REAL_DISTANCE = GetLineValue(line);
            }
            else if (line.StartsWith("CALCULATED_DISTANCE"))
            {
                GAME_DISTANCE = GetLineValue(line);
                // "n2" formats in the current culture with two decimals and group separators; for
                // example, 12345.6 becomes "12,345.60" under an English locale.
                CASH_REWARD = (float.Parse(GAME_DISTANCE, CultureInfo.InvariantCulture) * cashMultiplier).ToString("n2");
                // Stays 0 when no in-app entry has this BUNDLE, which leaves the divisor at its
                // lowest value of 150.
                int maxDistance = 0;
                for (int i = 0; i < TGInApps.INAPPS.Length; i++)
                {
                    if (TGInApps.INAPPS[i].bundle == BUNDLE)
                    {
                        maxDistance = TGInApps.INAPPS[i].customData.maxdistance;
                        break;
                    }
                }
                // Example: distance 300000 with maxdistance 2 gives 300 / (150 + 100) * 1.852 =
                // 2.2224, which is passed to GetFormattedTime.
                float time = (float.Parse(GAME_DISTANCE, CultureInfo.InvariantCulture) / 1000f) / (150f + (maxDistance * 50f)) * 1.852f;
                TIME_REWARD = TGGameManager.GetFormattedTime(time, false);
            }
        }

        MISSION_TYPE = missionType;
    }

    string GetLineValue(string line)
    {
        // Returns the text between the first and second '=', trimmed; anything after a second '='
        // is dropped.
        return line.Trim().Split('=')[1].Trim();
    }
}
