/*
 * Applies the stored weather and time settings to the TOD_Sky scene. It seeds default PlayerPrefs
 * values on first run, sets the sky's date, cloud and atmosphere types, and pushes wind and
 * turbulence to TGAircraftFacade. The hour is not set at once: cycleHour runs every 0.1 s and
 * moves the sky's hour toward the target until it is within an hour. HUDWeaterTime calls
 * updateWeather after saving, and the static field points at the last instance to finish Start.
 */
using UnityEngine;

public class HUDWeatherChange : MonoBehaviour
{

    public static HUDWeatherChange weatherChange;
    public float hourHasToBe;
    public int monthHasToBe;
    public int yearHasToBe;
    public int dayHasToBe;
    public int weatherHasToBe;
    int weather;
    TOD_Sky sky;
    TOD_WeatherManager weatherManager;
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a zero here means the defaults below have never
        // been written.
        int virgin = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "VIRGIN");
        if (virgin == 0)
        {
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "HOUR", 12);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MINUTE", 0);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "AMPM", 1);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "MONTH", 0);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "DAY", 4);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "YEAR", 2017);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WEATHER", 1);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "VISIBILITY", 50000);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WIND_SPEED", 0);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WIND_DIRECTION", 180);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WIND_TEMPERATURE", 15);
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "WIND_TURBULENCE", 0);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt(HUDWeaterTime.prefixWeather + "VIRGIN", 1);
        }
        // Without a sky only the aircraft wind values are applied; the cycle, cloud and hour steps
        // are skipped.
        sky = FindObjectOfType<TOD_Sky>();

        if (sky != null)
        {
            weatherManager = sky.GetComponent<TOD_WeatherManager>();
            updateWeather();
        }
        weatherChange = this;
    }
    public void updateWeather()
    {
        int hour = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "HOUR");
        int minute = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "MINUTE");
        int month = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "MONTH");
        int day = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "DAY");
        int year = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "YEAR");
        weather = 999;
        int amPm = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "AMPM");
        // Same 24-hour decimal as HUDWeaterTime.onResume: hour 7, amPm -1 and minute 15 give
        // 19.25.
        hourHasToBe = hour + (amPm == 1 ? 0 : 12);
        hourHasToBe = hourHasToBe + (minute / 60f);
        monthHasToBe = month + 1 > 12 ? 1 : month + 1;
        dayHasToBe = day;
        yearHasToBe = year;
        weatherHasToBe = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather+"WEATHER");
        if (sky != null)
        {
            sky.Cycle.Month = monthHasToBe;
            sky.Cycle.Day = dayHasToBe;
            sky.Cycle.Year = yearHasToBe;
        }

        // These run even without a sky, so the wind reaches the aircraft in any scene.
        TGAircraftFacade.windSpeed = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "WIND_SPEED");
        TGAircraftFacade.windDirection = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "WIND_DIRECTION");
        TGAircraftFacade.turbulence = PlayerPrefs.GetInt(HUDWeaterTime.prefixWeather + "WIND_TURBULENCE");

        if (sky == null)
        {
            return;
        }
        weather = weatherHasToBe;
        // Reset to Clear first so a previous storm atmosphere does not linger; indexes outside 0
        // to 3 leave the clouds as they were.
        weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
        switch (weather)
        {
            case 0:
                weatherManager.Clouds = TOD_WeatherManager.CloudType.None;
                break;
            case 1:
                weatherManager.Clouds = TOD_WeatherManager.CloudType.Few;
                break;
            case 2:
                weatherManager.Clouds = TOD_WeatherManager.CloudType.Scattered;
                break;
            case 3:
                weatherManager.Clouds = TOD_WeatherManager.CloudType.Overcast;
                weatherManager.Atmosphere = TOD_WeatherManager.AtmosphereType.Storm;
                break;
        }
        // Starts stepping the hour 0.1 s from now and every 0.1 s after.
        InvokeRepeating("cycleHour", 0.1f, 0.1f);
    }
    public void cycleHour()
    {
        // Each tick moves 0.9 hours toward the target and snaps once closer than one hour: from
        // 6.0 to 15.5 it reaches 15.0 after ten ticks and snaps on the eleventh. It never wraps
        // past midnight, so 23 to 1 steps backwards.
        float different = sky.Cycle.Hour - hourHasToBe;
        if (Mathf.Abs(different) < 1f)
        {
            sky.Cycle.Hour = hourHasToBe;
            CancelInvoke("cycleHour");
            return;
        }
        else if (different < 0)
        {
            sky.Cycle.Hour += 0.9f;
        }
        else
        {
            sky.Cycle.Hour -= 0.9f;
        }
    }
}
