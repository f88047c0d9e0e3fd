/*
 * Writes the current flight into PlayerPrefs as one delimited record and saves a PNG screenshot,
 * then restores both later. save waits one second and then increments SAVE_INDICE. It writes
 * SAVE_INFOS_<index> and starts a coroutine that renders the screenshot and records its name in
 * SAVE_PHOTO_<index>. For loading, loadGame must run before loadAircraftState. loadGame reads the
 * record, puts the mission fields back into the SELECTED_MISSION_* keys (before TGGameManager reads
 * them to build the world), drops the waypoints of an earlier pick and keeps the text;
 * loadAircraftState then applies the aircraft state and time keys, and one second later updateHud
 * pushes flaps, gear, spoiler, throttle and camera into the cockpit controls. The static helpers
 * take city, aircraft and timestamp from a screenshot name.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class SaveAndLoadGame : MonoBehaviour
{
    /// <summary>
    /// "@" separates the fields inside each group of the record and the parts of the screenshot
    /// name, and "|" separates the groups. The helpers split on its first character.
    /// </summary>
    private static string SEPARATOR = "@";
    private TGGameCamera gameCamera;
    private GameObject cameraScreenShot;
    /// <summary>
    /// Filled by loadGame and split again by loadAircraftState, so both calls must use the same
    /// instance, in that order.
    /// </summary>
    private string loadedString = string.Empty;
    private float flapValue;
    private bool gearDown;
    private bool spoilerUp;
    private int cameraValue;
    private float throttleValue;
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
        }
    }
    public void save()
    {
        Invoke("saveAfterOnSecond", 1);
    }
    private void saveAfterOnSecond() {
        // SAVE_INDICE reads as 0 when it is unset, so the first save uses index 1. It is
        // incremented before saveAirplane and TakeScreenShot so that both read the same new index.
        int index = PlayerPrefs.GetInt("SAVE_INDICE");
        index++;
        PlayerPrefs.SetInt("SAVE_INDICE", index);
        saveAirplane();
        StartCoroutine(TakeScreenShot());
        Invoke("printFlightSaved", 1);
    }
    private void printFlightSaved() {
        HUDTip.setText("Flight Saved!");
    }

    private string createFileName() {
        
        // '@' is a literal inside the custom DateTime format, giving six numeric fields from year
        // down to second.
        string past = string.Format("{0}", System.DateTime.Now.ToString( "yyyy" + SEPARATOR + "MM" + SEPARATOR + "dd" + SEPARATOR + "HH" + SEPARATOR + "mm" + SEPARATOR + "ss"));
        string cityName = PlayerPrefs.GetString("SELECTED_MISSION_CITY");
        HUDWeatherChange hud = FindObjectOfType<HUDWeatherChange>();
        // The name is laid out as city@yyyy@MM@dd@HH@mm@ss@weather@aircraftName; getDateString
        // reads fields 1 to 6 and getAircraftName reads the last one.
        string filename = cityName + SEPARATOR + past + SEPARATOR + hud.weatherHasToBe + SEPARATOR + TGAircraft.aircraft.aircraftInfo.aircraftName;
        return filename;
    }
    private void saveAirplane() {
        int index = PlayerPrefs.GetInt("SAVE_INDICE");
        Vector3 position = TGAircraft.aircraftTransform.position;
        position += TGGameManager.Instance.worldOffset;
        Vector3 rotation = TGAircraft.aircraftTransform.eulerAngles;
        Vector3 velocity = TGAircraft.aircraft.myBody.velocity;
        HUDReferenceToDisables disables = FindObjectOfType<HUDReferenceToDisables>();
        // The slider value is scaled by 10 and truncated: 0.55 is stored as 5 and reloaded as 0.5.
        int flaps = (int)(disables.hudFlaps.sliderFlap.value * 10);
        // 0 means gear down and 1 means gear up (or going up), which is matched in loadAircraftState.
        int gearStatus = TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_UP || TGAircraft.aircraft.gearManager.GEAR_STATE == GearManager.GEAR_DOWN_TO_UP ? 1 : 0;
        int spoilerValue = TGAircraft.aircraft.spoilersOn ? 1 : 0;
        int throttleValue = (int)(TGAircraft.aircraft.ThrottleInput * 10);
        int cameraIndex = (int)TGAircraftFacade.cameraSelected;
        string cityName = PlayerPrefs.GetString("SELECTED_MISSION_CITY");
        string fromIcao = PlayerPrefs.GetString("SELECTED_MISSION_FROM_ICAO");
        string toIcao = PlayerPrefs.GetString("SELECTED_MISSION_TO_ICAO");
        string fromRun = PlayerPrefs.GetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
        string toRun = PlayerPrefs.GetString("SELECTED_MISSION_TO_RUNWAY_NUMBER");
        string aircraftPrefab = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_PREFAB");
        string aircraftLiveryAirplane = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
        string aircraftLiveryOpacity = PlayerPrefs.GetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY");


        // Components are rounded to whole units, so 12.6 is stored as 13. The position already
        // includes worldOffset.
        string positionString = Mathf.RoundToInt(position.x) + SEPARATOR + Mathf.RoundToInt(position.y) + SEPARATOR + Mathf.RoundToInt(position.z);
        string rotationString = Mathf.RoundToInt(rotation.x) + SEPARATOR + Mathf.RoundToInt(rotation.y) + SEPARATOR + Mathf.RoundToInt(rotation.z);
        string velocityString = Mathf.RoundToInt(velocity.x) + SEPARATOR + Mathf.RoundToInt(velocity.y) + SEPARATOR + Mathf.RoundToInt(velocity.z);
        //Daytime
        TOD_Sky sky = FindObjectOfType<TOD_Sky>();
        int hour = (int)sky.Cycle.Hour;
        // The fractional hour becomes minutes: 14.75 gives hour 14 and minutes 45.
        int minutes = (int)((sky.Cycle.Hour-hour)*60);
        int year = sky.Cycle.Year;
        int month = sky.Cycle.Month;
        int day = sky.Cycle.Day;
        //Weather
        int weatherToSave = 0;
        TOD_WeatherManager weather = sky.GetComponent<TOD_WeatherManager>();

        //0  limpo 1-few 2-scatered 3-broken  
        if (weather.Clouds == TOD_WeatherManager.CloudType.None)
            weatherToSave = 0;
        else if (weather.Clouds == TOD_WeatherManager.CloudType.Few)
            weatherToSave = 1;
        else if (weather.Clouds == TOD_WeatherManager.CloudType.Scattered)
            weatherToSave = 2;
        else
            weatherToSave = 3;
        // The time group is ordered hour, minutes, day, month, year, weather; the weather codes
        // are None 0, Few 1, Scattered 2, and any other cloud type 3.
        string date = hour + SEPARATOR + minutes + SEPARATOR + day + SEPARATOR + month + SEPARATOR + year + SEPARATOR + weatherToSave;
        string missionInfo = cityName + SEPARATOR + fromIcao + SEPARATOR + toIcao + SEPARATOR + fromRun + SEPARATOR + toRun + SEPARATOR + aircraftPrefab + SEPARATOR + aircraftLiveryAirplane + SEPARATOR + aircraftLiveryOpacity + SEPARATOR + cameraIndex;
        // The record groups are mission, position, rotation, velocity, flaps, gear, spoiler,
        // throttle and time, and loadAircraftState indexes them 1 to 8 in exactly this order.
        string stringToSave = missionInfo + "|" + positionString + "|" + rotationString + "|" + velocityString + "|" + flaps + "|" + gearStatus + "|" + spoilerValue + "|" + throttleValue + "|" + date;
        // Finally save string with split for save airplane in this position 
        PlayerPrefs.SetString("SAVE_INFOS_" + index, stringToSave);
    }

    private IEnumerator TakeScreenShot()
    {
        // Step one. Load Camera
        if (gameCamera == null)
        {
            // Looked up once and cached, so later saves reuse the same camera.
            gameCamera = FindObjectOfType<TGGameCamera>();
        }
        // Step 2. Invation Camera in scenne
        cameraScreenShot = (GameObject)Instantiate(Resources.Load("CameraForScreenshot", typeof(GameObject)));
        // Step 3. Desactivate principal camera
        gameCamera.gameCamera.enabled = false;
        // Step 4 Wait this frame finish draw for create copy this frame
        yield return new WaitForEndOfFrame();
        // The name is built after the frame ends, so its timestamp is the capture time.
        string fileName = createFileName();
        // Step 5 Copy all scenne for another camera
        Camera objCamera = cameraScreenShot.GetComponent<Camera>();
        objCamera.fieldOfView = gameCamera.gameCamera.fieldOfView;
        objCamera.farClipPlane = gameCamera.gameCamera.farClipPlane;
        // Parented with a zero local pose, the screenshot camera sees exactly what the main camera
        // sees, using the same field of view and far clip.
        objCamera.transform.SetParent(gameCamera.gameCamera.transform);
        objCamera.transform.localPosition = Vector3.zero;
        objCamera.transform.localEulerAngles = Vector3.zero;
        int resWidth = Screen.width;
        int resHeight = Screen.height;
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        objCamera.targetTexture = rt;

        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);

        // render this camera in render texture
        objCamera.Render();

        // ReadPixels copies from RenderTexture.active, so the render texture must be made active
        // first.
        RenderTexture.active = rt;

        // Step 6 Read RenderTexture for create texture2D 
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        // The camera target and the active texture are both cleared before the render texture is
        // destroyed.
        objCamera.targetTexture = null;
        RenderTexture.active = null; // added to avoid errors
        Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();

        // Step 7 Save image in File => (storage-emulated-> name: {fileName}.png)
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName + ".png"), bytes);

        print("Salvo em: " + Application.persistentDataPath);
        int indiceSave = PlayerPrefs.GetInt("SAVE_INDICE");
        // Only the base name is stored, without ".png", under the same index as SAVE_INFOS.
        PlayerPrefs.SetString("SAVE_PHOTO_" + indiceSave, fileName);
        // Waits one more frame before destroying the screenshot camera and re-enabling the main
        // camera.
        yield return new WaitForEndOfFrame();

        // Destroi a camera de Screenshot
        Destroy(cameraScreenShot);
        // ativa a camera principal
        gameCamera.gameCamera.enabled = true;
    }

    public static string getCityName(string imageName) {
        string[] arrayStrings = imageName.Split(SEPARATOR[0]);
        return arrayStrings[0];
    }

    public static string getAircraftName(string imageName)
    {
        string[] arrayStrings = imageName.Split(SEPARATOR[0]);
        // Takes the last part, so the aircraft name may not contain "@".
        return arrayStrings[arrayStrings.Length-1];
    }

    public static string getDateString(string imageName) {
        string[] arrayStrings = imageName.Split(SEPARATOR[0]);
        // Fields 1 to 6 hold the timestamp only while the city name contains no "@".
        int year = int.Parse(arrayStrings[1]);
        int month = int.Parse(arrayStrings[2]);
        int day = int.Parse(arrayStrings[3]);
        int hour = int.Parse(arrayStrings[4]);
        int min = int.Parse(arrayStrings[5]);
        int sec = int.Parse(arrayStrings[6]);
        // Hours 13 to 23 become 1 to 11 PM and 12 is "12 PM". Hour 0 is "12 AM" and hours 1 to 11
        // are left unchanged and marked AM. Minutes and seconds are not zero-padded.
        string ampm = hour >= 12 ? "PM" : "AM";
        hour = hour > 12 ? hour - 12 : hour == 0 ? 12 : hour;
        return hour + ":" + min + ":" + sec + " "+ ampm + " " + month + "/" + day + "/" + year;
    }

    public void loadGame(int indiceSave) {
        // The record is kept in loadedString for loadAircraftState.
        loadedString = PlayerPrefs.GetString("SAVE_INFOS_"+indiceSave);
        string[] saveByBarra = loadedString.Split('|');
        // Load Infos Mission
        string[] partsOfMission = saveByBarra[0].Split(SEPARATOR[0]);
        string cityName = partsOfMission[0];
        string fromIcao = partsOfMission[1];
        string toIcao = partsOfMission[2];
        string fromRun = partsOfMission[3];
        string toRun = partsOfMission[4];
        string aircraftPrefab = partsOfMission[5];
        string aircraftLiveryAirplane = partsOfMission[6];
        string aircraftLiveryOpacity = partsOfMission[7];
        string cameraIndex = partsOfMission[8];
        // Kept so that updateHud can restore the camera later.
        cameraValue = int.Parse(cameraIndex);


        // Writing the mission fields back into the SELECTED_MISSION_* keys makes the mission
        // setup, and any later save, read the loaded mission.
        PlayerPrefs.SetString("SELECTED_MISSION_CITY", cityName);
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_ICAO", fromIcao);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_ICAO", toIcao);
        PlayerPrefs.SetString("SELECTED_MISSION_FROM_RUNWAY_NUMBER", fromRun);
        PlayerPrefs.SetString("SELECTED_MISSION_TO_RUNWAY_NUMBER", toRun);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_PREFAB", aircraftPrefab);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE", aircraftLiveryAirplane);
        PlayerPrefs.SetString("SELECTED_MISSION_AIRCRAFT_LIVERY_OPACITY", aircraftLiveryOpacity);
        TGGameManager.selectedMission = null;

    }

    public void loadAircraftState(TGAircraft aircraft) {
        //Load airplane state
        string[] saveByBarra = loadedString.Split('|');
        string[] positionIntString = saveByBarra[1].Split(SEPARATOR[0]);
        Vector3 position = new Vector3(int.Parse(positionIntString[0]), int.Parse(positionIntString[1]), int.Parse(positionIntString[2]));
        string[] rotationIntString = saveByBarra[2].Split(SEPARATOR[0]);
        Vector3 rotation = new Vector3(int.Parse(rotationIntString[0]), int.Parse(rotationIntString[1]), int.Parse(rotationIntString[2]));
        string[] velocityIntString = saveByBarra[3].Split(SEPARATOR[0]);
        Vector3 velocity = new Vector3(int.Parse(velocityIntString[0]), int.Parse(velocityIntString[1]), int.Parse(velocityIntString[2]));
        string flapsString = saveByBarra[4];
        // Reverses the ×10 scaling used when saving: a stored 5 becomes 0.5.
        flapValue = int.Parse(flapsString) / 10f;
        string gearStatus = saveByBarra[5];
        gearDown = int.Parse(gearStatus) == 0 ? true : false;
        string spoilerValue = saveByBarra[6];
        spoilerUp = int.Parse(spoilerValue) == 1 ? true : false;
        string throttleValue = saveByBarra[7];
        // Throttle goes straight into TGAircraftFacade and is kept for updateHud, which puts it on
        // the HUD slider once the facade has started (its Start sets the throttle to 0).
        float throttle = int.Parse(throttleValue) / 10.0f;
        this.throttleValue = throttle;
        TGAircraftFacade.changeThrottle(throttle);
        aircraft.transform.position = position;
        aircraft.transform.eulerAngles = rotation;
        // The saved velocity is handed to the aircraft as startVelocity rather than set on a body
        // here.
        aircraft.startVelocity = velocity;

        //DayTime e weater
        string[] dateToLoad = saveByBarra[8].Split(SEPARATOR[0]);
        int hour = int.Parse(dateToLoad[0]);
        int min = int.Parse(dateToLoad[1]);
        int day = int.Parse(dateToLoad[2]);
        int month = int.Parse(dateToLoad[3]);
        int year = int.Parse(dateToLoad[4]);
        int weather = int.Parse(dateToLoad[5]);
      
        // Converted to a 12-hour value with a separate AMPM flag: 14 gives HOUR 2 with AMPM 0, and
        // 9 or 12 gives AMPM 1.
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather+"HOUR", hour>12 ? hour-12 : hour);
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MINUTE", min);
        // The sky's month is 1-based and the key is 0-based.
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MONTH", month - 1);
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "DAY", day);
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "YEAR", year);
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "AMPM", hour > 12 ? 0 : 1);
        PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WEATHER",weather);
        // The HUD update runs one second later; updateHud looks up HUDReferenceToDisables only at
        // that point.
        Invoke("updateHud",1);
    }

    private void updateHud() {
        HUDReferenceToDisables hudDisable = FindObjectOfType<HUDReferenceToDisables>();

        // Update HUD throttle
        HUDThrottle throtlleHUD = hudDisable.hudThrottle;
        // Each control first gets its slider value and then its own change handler, so the HUD
        // applies the value as if the player had moved it.
        throtlleHUD.slider.value = throttleValue;
        throtlleHUD.onValueChange();

        // Update HUD flaps
        HUDFlaps hudFlaps = hudDisable.hudFlaps;
        hudFlaps.sliderFlap.value = flapValue;
        hudFlaps.changeValue();

        // Update HUD gear
        if (!gearDown)
        {
            HUDGear hudGear = hudDisable.hudGear;
            // The gear control is touched only when the saved gear was up; otherwise it keeps
            // its current state.
            hudGear.closeInstantly();
        }

        // Update HUD spoiler
        if (spoilerUp)
        {
            HUDSpoiler hudSpoiler = hudDisable.hudSpoiler;
            // Likewise, the spoiler control changes only when the saved spoiler was up, and it is
            // then set fully to 1.
            hudSpoiler.slider.value = 1;
            hudSpoiler.changeValue();
        }
        // Restores the camera saved as an integer index, cast back to TGAircraftFacade.Cameras,
        // and then fades the HUD out.
        TGAircraftFacade.changeCamera((TGAircraftFacade.Cameras)cameraValue, false);
        HUDFadeOut.fadeOut(true);
    }
}
