/*
 * Checks, builds and saves a player's custom route, taking the rows under routePartsParent as the
 * route in order. ValidateCurrentMission requires at least two rows, with different airports at
 * both ends. AddCustomMissionAsNewMission then turns the rows into a FlightMission with fresh
 * numbers, chosen runways, two distance totals and a route string. The save, overwrite and delete
 * paths change the shared manager.missions list and rewrite the whole custom-missions file from
 * it. Start must have cached the managers first, because every method reads those fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Globalization;

public class SaveCustomRoute : MonoBehaviour
{
    private FlightMissionManager manager;
    private GPSMissionsManager missionsManager;

    private RectTransform routePartsParent;

    private MessageBox messageBox;
    /// <summary>
    /// Preview makes the save button switch to edit mode, and Editing makes it validate and save.
    /// </summary>
    [HideInInspector]
    public States state;

    public enum States
    {
        Preview,
        Editing
    }

    public TMPro.TextMeshProUGUI buttonText;

    private void Start()
    {
        // Returns before caching anything when no ButtonBackScript exists, and every other method
        // depends on these references.
        if (FindObjectOfType<ButtonBackScript>() == null) return;
        manager = FindObjectOfType<ButtonBackScript>().flightMissionManager;
        scrollManager = FindObjectOfType<ButtonBackScript>().flightMissionScrollManager;
        missionsManager = FindObjectOfType<GPSMissionsManager>();
        // The children of routesContent are the route rows, which are read by index from first to
        // last.
        routePartsParent = missionsManager.routesContent;
        messageBox = missionsManager.messageBox;
    }

    private FlightMissionScrollManager scrollManager;

    bool ValidateCurrentMission()
    {
        // Fewer than two rows cannot hold both a departure and an arrival airport.
        if (routePartsParent.childCount < 2)
        {
            messageBox.ShowMessage(MessageBox.MessageType.TwoAirports);
            return false;
        }
        RoutePartInfo firstAirportInfo = routePartsParent.GetChild(0).GetComponent<RoutePartInfo>();
        // Both airport fix types are accepted, and any other fix type at either end rejects the
        // route.
        if (firstAirportInfo.fixInfo.type != FixTypes.AirportHard && firstAirportInfo.fixInfo.type != FixTypes.AirportNonHard)
        {
            messageBox.ShowMessage(MessageBox.MessageType.FirstAirport);
            return false;
        }
        RoutePartInfo lastAirportInfo = routePartsParent.GetChild(routePartsParent.childCount - 1).GetComponent<RoutePartInfo>();
        if (lastAirportInfo.fixInfo.type != FixTypes.AirportHard && lastAirportInfo.fixInfo.type != FixTypes.AirportNonHard)
        {
            messageBox.ShowMessage(MessageBox.MessageType.LastAirport);
            return false;
        }
        // Airports are compared by descriptive name, so a route that starts and ends at the same
        // airport is refused.
        if (firstAirportInfo.fixInfo.descriptiveName == lastAirportInfo.fixInfo.descriptiveName)
        {
            messageBox.ShowMessage(MessageBox.MessageType.DifferentAirport);
            return false;
        }
        return true;
    }

    public void SaveCustomRouteClick()
    {
        // In Preview the click only enters edit mode, and saving needs a later click in Editing.
        if (state == States.Editing)
        {
            if (ValidateCurrentMission())
            {
                // When the selected mission is already a custom one, the message box asks whether
                // to save a new mission or overwrite it. In every other case a new mission is
                // created at once.
                if (missionsManager.selectedMission != null && missionsManager.selectedMission.MISSION_TYPE == FlightMission.MissionTypes.Custom)
                {
                    messageBox.ShowMessage(MessageBox.MessageType.SaveNewOrOverwrite);
                }
                else
                {
                    SaveCurrentAsNewMission();
                }
            }
        }
        else
        {
            missionsManager.SetEditMode(true);
        }
    }

    public void SaveCurrentAsNewMission()
    {
        FlightMission newMission = AddCustomMissionAsNewMission();
        // The new mission goes to index 0 of the shared list before the file is rewritten from
        // that list.
        manager.missions.Insert(0, newMission);
        WriteCustomMissionsToFile();
        messageBox.ShowRouteSavedMessage("ROUTE " + newMission.FLIGHT_NUMBER);
    }

    public void OverwriteCustomMission()
    {
        FlightMission newMission =  AddCustomMissionAsNewMission();
        // The selected mission's flight number is copied back, so the overwritten route keeps its
        // number, and so is the selection kept for the missions list. MISSION_INDEX is still the
        // new maximum plus one, and the replacement takes the same list slot.
        newMission.FLIGHT_NUMBER = manager.missions[manager.missions.IndexOf(missionsManager.selectedMission)].FLIGHT_NUMBER;
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", newMission.FLIGHT_NUMBER);
        manager.missions[manager.missions.IndexOf(missionsManager.selectedMission)] = newMission;
        WriteCustomMissionsToFile();
        messageBox.ShowRouteSavedMessage("ROUTE " + newMission.FLIGHT_NUMBER);
    }

    public FlightMission AddCustomMissionAsNewMission()
    {
        FlightMission newMission = new FlightMission();
        
        // Both start at int.MinValue so the first mission always replaces them. With an empty list
        // both end at int.MinValue + 1.
        int newMissionIndex = int.MinValue;
        int newFlightId = int.MinValue;

        for (int i = 0, l = manager.missions.Count; i < l; i++)
        {
            if (manager.missions[i].MISSION_INDEX > newMissionIndex)
            {
                newMissionIndex = manager.missions[i].MISSION_INDEX;
            }
            // Every mission in the list, custom or not, must have an integer FLIGHT_NUMBER, or
            // int.Parse throws.
            int parsedNumber = int.Parse(manager.missions[i].FLIGHT_NUMBER);
            if (parsedNumber > newFlightId)
            {
                newFlightId = parsedNumber;
            }
        }

        // Example: indexes 3 and 7 with flight numbers "101" and "205" give MISSION_INDEX 8 and
        // FLIGHT_NUMBER "206".
        ++newMissionIndex;
        ++newFlightId;

        newMission.MISSION_INDEX = newMissionIndex;
        newMission.BUNDLE = "customplayermission";
        newMission.FLIGHT_NUMBER = newFlightId.ToString();

        // These values are written before the row-count check below, so they change even when the
        // method returns null.
        scrollManager.useLastSelectedMissionToggle = true;
        PlayerPrefs.SetString("SELECTED_MISSION_FLIGHT_NUMBER", newMission.FLIGHT_NUMBER);
        PlayerPrefs.Save();
        
        List<RoutePartInfo> infos = new List<RoutePartInfo>();
        for (int i = 0; i < routePartsParent.childCount; i++)
        {
            infos.Add(routePartsParent.GetChild(i).GetComponent<RoutePartInfo>());
        }

        // Returns null when fewer than two rows exist, and the click path validates before it gets
        // here.
        if (infos.Count < 2) return null;

        newMission.CITY = infos[0].city;
        newMission.FROM_NAME = infos[0].fixInfo.descriptiveName;
        newMission.FROM_ICAO = infos[0].fixInfo.name;
        // The departure runway comes from the bearing between the first and second rows. The ICAO
        // name is trimmed both for the airport lookup and for the object name.
        newMission.FROM_RUNWAY_NUMBER = GetThresholdToTakeOff(infos[0].fixInfo.latitude, infos[0].fixInfo.longitude, infos[1].fixInfo.latitude, infos[1].fixInfo.longitude, infos[0].fixInfo.name.Trim());
        // Example: ICAO "ABCD" with runway string R gives "Runway_ABCD_R_Threshold".
        newMission.FROM_RUNWAY_OBJECT = "Runway_" + infos[0].fixInfo.name.Trim() + "_" + newMission.FROM_RUNWAY_NUMBER + "_Threshold";
        newMission.TO_NAME = infos[infos.Count - 1].fixInfo.descriptiveName;
        newMission.TO_ICAO = infos[infos.Count - 1].fixInfo.name;
        // The arrival runway comes from the bearing from the second-to-last row into the last one.
        newMission.TO_RUNWAY_NUMBER = GetThresholdToLand(infos[infos.Count - 1].fixInfo.latitude, infos[infos.Count - 1].fixInfo.longitude, infos[infos.Count - 2].fixInfo.latitude, infos[infos.Count - 2].fixInfo.longitude, infos[infos.Count - 1].fixInfo.name.Trim());
        newMission.TO_RUNWAY_OBJECT = "Runway_" + infos[infos.Count - 1].fixInfo.name.Trim() + "_" + newMission.TO_RUNWAY_NUMBER + "_Threshold";

        string route = string.Empty;

        // distance adds up every straight leg, and realDistance adds up only the parts of legs
        // that lie inside a city's area.
        float distance = 0;
        float realDistance = 0;

        for (int i = 0; i < infos.Count; i++)
        {
            if (i > 0)
            {
                // A row at the same coordinates as the one before adds no distance. The continue
                // also skips appending that row to the route string, even when it is the last row.
                if (infos[i].fixInfo.latitude == infos[i - 1].fixInfo.latitude && infos[i].fixInfo.longitude == infos[i - 1].fixInfo.longitude) continue;
                distance += TGGameManager.DistanceTo(infos[i].fixInfo.latitude, infos[i].fixInfo.longitude, infos[i - 1].fixInfo.latitude, infos[i - 1].fixInfo.longitude, 'K');
                // A leg that stays inside one city counts in full toward realDistance.
                if (infos[i - 1].city == infos[i].city)
                {
                    realDistance += TGGameManager.DistanceTo(infos[i].fixInfo.latitude, infos[i].fixInfo.longitude, infos[i - 1].fixInfo.latitude, infos[i - 1].fixInfo.longitude, 'K');
                }
                else
                {
                    // For a leg between two cities, points are placed on a plane with x =
                    // longitude and z = latitude. The leg is then clipped against each city's
                    // rectangle from cityPositions.
                    Vector3 intersection1 = Vector3.zero;
                    Vector3 intersection2 = Vector3.zero;

                    bool intersect1 = false, intersect2 = false, intersect3 = false, intersect4 = false;

                    // Finds where the leg leaves the previous city's rectangle. The right, top,
                    // left and bottom edges are tested in that order, the search stops at the
                    // first hit, and that hit goes into intersection1.
                    intersect1 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude), 
                                                                       new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].topDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].bottomDegrees), out intersection1, 0.1f);
                    if (!intersect1)
                    {
                        intersect2 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude),
                                                                       new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].topDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].topDegrees), out intersection1, 0.1f);
                        if (!intersect2)
                        {
                            intersect3 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude),
                                                                       new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].bottomDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].topDegrees), out intersection1, 0.1f);
                            if (!intersect3)
                            {
                                intersect4 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude),
                                                                       new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].bottomDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i - 1].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i - 1].city].bottomDegrees), out intersection1, 0.1f);
                            }
                        }
                    }
                    // This only logs when no edge is crossed, and the method carries on.
                    if (!intersect1 && !intersect2 && !intersect3 && !intersect4) Debug.LogError("Não cruzou");

                    bool intersecting1 = false, intersecting2 = false, intersecting3 = false, intersecting4 = false;

                    // The same search runs from the current row back toward the previous one, to
                    // find where the leg enters the current city. It tests that city's left,
                    // bottom, top and right edges and stores the hit in intersection2.
                    intersecting1 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude),
                                                                       new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i].city].topDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i].city].bottomDegrees), out intersection2, 0.1f);
                    if (!intersecting1)
                    {
                        intersecting2 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude),
                                                                       new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i].city].bottomDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i].city].bottomDegrees), out intersection2, 0.1f);
                        if (!intersecting2)
                        {
                            intersecting3 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude),
                                                                       new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i].city].topDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].leftDegrees, 0, TGGameManager.cityPositions[infos[i].city].topDegrees), out intersection2, 0.1f);
                            if (!intersecting3)
                            {
                                intersecting4 = TGMath.CheckSegmentsCrossnew(new Vector3(infos[i].fixInfo.longitude, 0, infos[i].fixInfo.latitude),
                                                                       new Vector3(infos[i - 1].fixInfo.longitude, 0, infos[i - 1].fixInfo.latitude), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i].city].bottomDegrees), 
                                                                       new Vector3(TGGameManager.cityPositions[infos[i].city].rightDegrees, 0, TGGameManager.cityPositions[infos[i].city].topDegrees), out intersection2, 0.1f);
                            }
                        }
                    }
                    if (!intersecting1 && !intersecting2 && !intersecting3 && !intersecting4) Debug.LogError("Não cruzou");
                    // Adds the stretch from the previous row to its city's exit point and the
                    // stretch from the current row to its city's entry point, so the gap between
                    // the rectangles is left out. If either point is still Vector3.zero, the leg
                    // adds nothing to realDistance. DistanceTo takes latitude before longitude,
                    // which is why z comes before x.
                    if (intersection1 != Vector3.zero && intersection2 != Vector3.zero)
                    {
                        realDistance += TGGameManager.DistanceTo(infos[i - 1].fixInfo.latitude, infos[i - 1].fixInfo.longitude, intersection1.z, intersection1.x, 'K');
                        realDistance += TGGameManager.DistanceTo(infos[i].fixInfo.latitude, infos[i].fixInfo.longitude, intersection2.z, intersection2.x, 'K');
                    }
                }
            }

            // Each route entry has the form "city|marker#". The marker is -1 for the departure
            // row, -2 for the arrival row, and the fix object's sibling index for rows in between.
            // Example with three rows: "C1|-1#C1|4#C2|-2#".
            if (i == 0)
            {
                route += infos[i].city + "|-1#";
            }
            else if (i == infos.Count - 1)
            {
                route += (infos[i].city + "|-2#");
            }
            else
            {
                route += (infos[i].city + "|" + infos[i].fixGameObject.GetComponent<RectTransform>().GetSiblingIndex() + "#");
            }
        }

        // The straight-line total is stored as REAL_DISTANCE. The in-city total is stored as
        // GAME_DISTANCE, which the file writes under CALCULATED_DISTANCE. Both are kept in metres,
        // as the official missions give them.
        newMission.REAL_DISTANCE = (distance * 1000f).ToString(CultureInfo.InvariantCulture);
        newMission.GAME_DISTANCE = (realDistance * 1000f).ToString(CultureInfo.InvariantCulture);
        newMission.FLIGHT_HOUR = "10:00";
        newMission.routestring = route;
        newMission.MISSION_TYPE = FlightMission.MissionTypes.Custom;

        return newMission;
    }

    public string GetThresholdToTakeOff(float airportLatitude, float airportLongitude, float nextPointLatitude, float nextPointLongitude, string icao)
    {
        // An ICAO code that is not in airportInfos is logged, and the runway string "Any" is
        // returned.
        if (!missionsManager.airportInfos.ContainsKey(icao))
        {
            Debug.LogError("Erro " + icao + " não encontrado.");
            return "Any";
        }

        float runwayErrorMargin = 0;
        // Turns the latitude and longitude offsets into a compass-style bearing on a flat plane:
        // Atan2 measures from east, negating it and adding 90 puts north at 0. Example: a point
        // due north gives atan2 = 90°, so 90 − 90 = 0, and a point due east gives 90.
        float angleToNextPoint = (90 + Mathf.Atan2(nextPointLatitude - airportLatitude, nextPointLongitude - airportLongitude) * -Mathf.Rad2Deg + 360) % 360;
        // The margin shifts the bearing and leaves it unchanged at 0. Adding 360 before % 360
        // keeps the result in the range 0 to 360.
        angleToNextPoint = (angleToNextPoint + runwayErrorMargin + 360) % 360;

        float lastDifference = float.MaxValue;

        AirportInfo airport = missionsManager.airportInfos[icao];

        RunwayInfo selectedRunway = null;

        for (int i = 0; i < airport.runways.Count; i++)
        {
            // Runway Number × 10 is taken as the runway heading in degrees. DeltaAngle gives a
            // signed difference from −180 to 180, and its size is the score. Example: a runway 5°
            // clockwise or counterclockwise of the bearing scores 5.
            float currentDifference = Mathf.Abs(Mathf.DeltaAngle(angleToNextPoint, airport.runways[i].Number * 10));

            // The lowest score wins, and because the test is <=, a later runway with an equal
            // score replaces the earlier one. When both runways share the same Number, the one
            // whose threshold lies closer to the next point is kept instead.
            if (currentDifference <= lastDifference)
            {
                if (selectedRunway != null)
                {
                    if (selectedRunway.Number == airport.runways[i].Number)
                    {
                        float lastSelectedDistance = TGGameManager.DistanceTo(selectedRunway.Latitude, selectedRunway.Longitude, nextPointLatitude, nextPointLongitude, 'K');
                        float currentSelectedDistance = TGGameManager.DistanceTo(airport.runways[i].Latitude, airport.runways[i].Longitude, nextPointLatitude, nextPointLongitude, 'K');
                        if (currentSelectedDistance < lastSelectedDistance)
                        {
                            selectedRunway = airport.runways[i];
                        }
                    }
                    else
                    {
                        selectedRunway = airport.runways[i];
                    }
                }
                else
                {
                    selectedRunway = airport.runways[i];
                }
                lastDifference = currentDifference;
            }
        }

        return selectedRunway.FullNumber;
    }

    public string GetThresholdToLand(float airportLatitude, float airportLongitude, float prevPointLatitude, float prevPointLongitude, string icao)
    {
        // Landing reuses the take-off search with the points swapped. The bearing then runs from
        // the previous point to the airport, and ties between runways with the same number are
        // settled by distance to the airport's own coordinates.
        return GetThresholdToTakeOff(prevPointLatitude, prevPointLongitude, airportLatitude, airportLongitude, icao);
    }

    public void WriteCustomMissionsToFile()
    {
        // Opening a StreamWriter on a path replaces the file, so each call rewrites every custom
        // mission from manager.missions. Missions of other types are never written.
        StreamWriter missionWriter = new StreamWriter(manager.customMissionFileName);

        for (int i = 0; i < manager.missions.Count; i++)
        {
            if (manager.missions[i].MISSION_TYPE == FlightMission.MissionTypes.Custom)
            {
                // Each mission is written as a block that starts with this marker line and ends
                // with an empty line.
                missionWriter.WriteLine("--- MISSION ---");
                missionWriter.WriteLine("INDEX=" + manager.missions[i].MISSION_INDEX);
                missionWriter.WriteLine("BUNDLE=" + manager.missions[i].BUNDLE.Trim());
                missionWriter.WriteLine("FLIGHT_NUMBER=" + manager.missions[i].FLIGHT_NUMBER.Trim());
                missionWriter.WriteLine("CITY=" + manager.missions[i].CITY.Trim());
                missionWriter.WriteLine("FROM_NAME=" + manager.missions[i].FROM_NAME.Trim());
                missionWriter.WriteLine("FROM_ICAO=" + manager.missions[i].FROM_ICAO.Trim());
                missionWriter.WriteLine("FROM_RUNWAY_NUMBER=" + manager.missions[i].FROM_RUNWAY_NUMBER.Trim());
                missionWriter.WriteLine("FROM_RUNWAY_OBJECT=" + manager.missions[i].FROM_RUNWAY_OBJECT.Trim());
                missionWriter.WriteLine("TO_NAME=" + manager.missions[i].TO_NAME.Trim());
                missionWriter.WriteLine("TO_ICAO=" + manager.missions[i].TO_ICAO.Trim());
                missionWriter.WriteLine("TO_RUNWAY_NUMBER=" + manager.missions[i].TO_RUNWAY_NUMBER.Trim());
                missionWriter.WriteLine("TO_RUNWAY_OBJECT=" + manager.missions[i].TO_RUNWAY_OBJECT.Trim());
                // A route string may already start with the MISSION_ROUTE= prefix, and this check
                // keeps the key from being written twice.
                if (manager.missions[i].routestring.StartsWith("MISSION_ROUTE="))
                {
                    missionWriter.WriteLine(manager.missions[i].routestring.Trim());
                }
                else
                {
                    missionWriter.WriteLine("MISSION_ROUTE=" + manager.missions[i].routestring.Trim());
                }
                missionWriter.WriteLine("REAL_DISTANCE=" + manager.missions[i].REAL_DISTANCE.Trim());
                missionWriter.WriteLine("CALCULATED_DISTANCE=" + manager.missions[i].GAME_DISTANCE.Trim());
                missionWriter.WriteLine("FLIGHT_HOUR=" + manager.missions[i].FLIGHT_HOUR.Trim());
                missionWriter.WriteLine("");
            }
        }

        missionWriter.Flush();
        missionWriter.Close();
    }

    public void AskDeleteMission()
    {
        // This only opens the confirmation, and the removal itself happens in DeleteMission.
        messageBox.ShowMessage(MessageBox.MessageType.ConfirmDelete);
    }

    public void DeleteMission()
    {
        // With no selected mission, nothing is removed or rewritten, but the deleted message is
        // still shown.
        if (missionsManager.selectedMission != null)
        {
            manager.missions.Remove(missionsManager.selectedMission);
            WriteCustomMissionsToFile();
        }
        messageBox.ShowMessage(MessageBox.MessageType.MissionDeleted);
    }
}
