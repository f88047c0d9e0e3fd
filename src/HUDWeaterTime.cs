/*
 * Edits the weather, date and time settings stored in PlayerPrefs under the WEATHER_ prefix and
 * shows them on sliders, fill bars and text fields. updateScreen loads the stored values and runs
 * each change method with 0 to refresh its text and keep the date valid. It then sets each slider
 * from its value and lets the onChange handlers write the values back. Arrow buttons call the
 * change methods with 1 or -1, and the sky buttons go through setWeather. onResume hands the
 * chosen time to HUDWeatherChange, saves everything and applies it, and the panel registers itself
 * with ButtonBackScript while open.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HUDWeaterTime : MonoBehaviour
{
    /// <summary>
    /// Key prefix shared with HUDWeatherChange, which reads and seeds the same keys, so the key
    /// names in both classes must stay in step.
    /// </summary>
    public static string prefixWeather = "WEATHER_";
    public HUDPause hudPause;

    public Slider sliderVisibility, sliderWindSpeed,sliderWindDirection,sliderTurbulence,sliderTemperature;
    public Image barVisibility, barWindSpeed, barWindDirection, barTurbulence, barTemperature;
    public Image clearNormal, clearSelected, fewNormal, fewSelected, scatteredNormal, scatteredSelected, stormNormal, stormSelected;

    /// <summary>
    /// Working copies of the settings: hour runs 1 to 12, minute 0 to 59, month is zero based with
    /// 0 as January, amPm is 1 or -1 once toggled, and weather indexes clear, few, scattered and
    /// storm as 0 to 3.
    /// </summary>
    [HideInInspector]
    public int weather, hour, minute,amPm,month,day,year,valueVisibility, valueWindSpeed, valueWindDirection, valueTurbulence, valueTemperature;
    public TextMeshProUGUI textHour, textMinute, textAmPm,textMonth,textDay,textYear, textValueVisibility, textValueWindSpeed, textValueWindDirection, textValueTurbulence, textValueTemperature;
    public HUDWeatherChange weatherChange;
    private String[] monthNames = { "JANUARY", "FEBRUARY", "MARCH", "APRIL", "MAY", "JUNE", "JULY", "AUGUST", "SEPTEMBER", "OCTOBER", "NOVEMBER", "DECEMBER" };
    private String[] turbulenceNames = { "None", "Light", "Moderate", "Severe", "Extreme" };

    // Use this for initialization
    void Start()
    {
        updateScreen();
    }
    
    private void OnEnable()
    {
        // Pushes this panel onto the back stack; onBack and onResume remove the last entry, which
        // relies on this panel still being the newest one open.
        GameObject.FindObjectOfType<ButtonBackScript>().OpenedObject.Add(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           GameObject.FindObjectOfType<ButtonBackScript>().CloseClick();
        }
    }

    public void updateScreen()
    {
        // Values must be loaded first because every change call below reads and rewrites the
        // fields.
        loadAll();
        // Calling with 0 changes nothing but refreshes the text and, through the month and day
        // calls, caps the day at the month length.
        changeYear(0);
        changeMonth(0);
        changeDay(0);
        changeAMPM(0);
        changeHour(0);
        changeMinute(0);
        // Sliders are set with the same scales the onChange handlers use, so the round trip keeps
        // the values; for example 25000 m becomes 0.5 and then 25000 again.
        sliderVisibility.value = valueVisibility / 50000f;
        sliderWindSpeed.value = valueWindSpeed / 45f;
        sliderWindDirection.value = valueWindDirection / 360f;
        // With five turbulence names, level 2 becomes 0.4, which onChangeTurbulence turns back
        // into 2.
        sliderTurbulence.value = valueTurbulence / (float)turbulenceNames.Length;
        sliderTemperature.value = valueTemperature / 70f;

        onChangeVisibility();
        onChangeWindSpeed();
        onChangeWindDirection();
        onChangeTurbulence();
        onChangeTemperature();
        // Only the flag matching the stored index is true; an index outside 0 to 3 passes four
        // false flags.
        setWeather(weather == 0, weather == 1, weather == 2, weather == 3);
    }
    public void saveAll()
    {
        // Keys written here must match those read by loadAll and HUDWeatherChange.updateWeather.
        PlayerPrefs.SetInt(prefixWeather + "HOUR", hour);
        PlayerPrefs.SetInt(prefixWeather + "MINUTE", minute);
        PlayerPrefs.SetInt(prefixWeather + "AMPM", amPm);
        PlayerPrefs.SetInt(prefixWeather + "MONTH", month);
        PlayerPrefs.SetInt(prefixWeather + "DAY", day);
        PlayerPrefs.SetInt(prefixWeather + "YEAR", year);
        PlayerPrefs.SetInt(prefixWeather + "WEATHER", weather);
        PlayerPrefs.SetInt(prefixWeather + "VISIBILITY", valueVisibility);
        PlayerPrefs.SetInt(prefixWeather + "WIND_SPEED", valueWindSpeed);
        PlayerPrefs.SetInt(prefixWeather + "WIND_DIRECTION", valueWindDirection);
        PlayerPrefs.SetInt(prefixWeather + "WIND_TEMPERATURE", valueTemperature);
        PlayerPrefs.SetInt(prefixWeather + "WIND_TURBULENCE", valueTurbulence);
        PlayerPrefs.Save();

        // Wind and turbulence also go straight to the static aircraft values so they take effect
        // without a reload.
        TGAircraftFacade.windSpeed = valueWindSpeed;
        TGAircraftFacade.windDirection = valueWindDirection;
        TGAircraftFacade.turbulence = valueTurbulence;
    }
    public void loadAll()
    {
        hour = PlayerPrefs.GetInt(prefixWeather + "HOUR");
        minute = PlayerPrefs.GetInt(prefixWeather + "MINUTE");
        amPm = PlayerPrefs.GetInt(prefixWeather + "AMPM");
        month = PlayerPrefs.GetInt(prefixWeather + "MONTH");
        day = PlayerPrefs.GetInt(prefixWeather + "DAY");
        year = PlayerPrefs.GetInt(prefixWeather + "YEAR");
        weather = PlayerPrefs.GetInt(prefixWeather + "WEATHER");
        valueVisibility = PlayerPrefs.GetInt(prefixWeather + "VISIBILITY");
        valueWindSpeed = PlayerPrefs.GetInt(prefixWeather + "WIND_SPEED");
        valueWindDirection = PlayerPrefs.GetInt(prefixWeather + "WIND_DIRECTION");
        valueTemperature = PlayerPrefs.GetInt(prefixWeather + "WIND_TEMPERATURE");
        valueTurbulence = PlayerPrefs.GetInt(prefixWeather + "WIND_TURBULENCE");
    }

    public void onChangeVisibility()
    {
        // Visibility is the slider value times 50000 metres, truncated; the bar fill mirrors the
        // raw slider value.
        valueVisibility = (int)(sliderVisibility.value * 50000);
        textValueVisibility.text = valueVisibility + " m";
        barVisibility.fillAmount = sliderVisibility.value;
    }
    public void onChangeWindSpeed()
    {
        valueWindSpeed = (int)(sliderWindSpeed.value * 45);
        textValueWindSpeed.text = valueWindSpeed + " kts";
        barWindSpeed.fillAmount = sliderWindSpeed.value;
    }
    public void onChangeWindDirection()
    {
        valueWindDirection = (int)(sliderWindDirection.value * 360);
        textValueWindDirection.text = ""+valueWindDirection;
        barWindDirection.fillAmount = sliderWindDirection.value;
    }
    public void onChangeTurbulence()
    {
        // Slider value times five, truncated, then clamped to 0 to 4 so it always indexes
        // turbulenceNames; a slider value of 1 gives 5, which the clamp turns into 4, "Extreme".
        valueTurbulence = (int)((float)turbulenceNames.Length * sliderTurbulence.value);
        valueTurbulence = valueTurbulence >= turbulenceNames.Length ? turbulenceNames.Length - 1 : valueTurbulence <= 0 ? 0 : valueTurbulence;
        textValueTurbulence.text = turbulenceNames[valueTurbulence];
        barTurbulence.fillAmount = sliderTurbulence.value;
    }
    public void onChangeTemperature()
    {
        valueTemperature = (int)(sliderTemperature.value * 70);
        textValueTemperature.text = valueTemperature + " C";
        barTemperature.fillAmount = sliderTemperature.value;
    }

    /// <summary>
    /// Shows the pause panel again if one is linked, hides this panel and pops the back stack.
    /// </summary>
    public void onBack()
    {
        HUDClickSound.playClickSound();
        if (hudPause)
            hudPause.gameObject.SetActive(true);
        gameObject.SetActive(false);
        GameObject.FindObjectOfType<ButtonBackScript>().OpenedObject.RemoveAt(GameObject.FindObjectOfType<ButtonBackScript>().OpenedObject.Count - 1);
    }
    public void onResume()
    {
        if (weatherChange)
        {
            // Converts to a 24-hour decimal: hour 3, amPm -1 and minute 30 give 3 + 12 + 0.5 =
            // 15.5, while amPm 1 adds nothing.
            weatherChange.hourHasToBe = hour + (amPm == 1 ? 0 : 12) + (minute / 60f);
            // Month is stored zero based here, but the sky takes 1 to 12.
            weatherChange.monthHasToBe = month + 1 > 12 ? 1 : month + 1;
            weatherChange.yearHasToBe = year;
            weatherChange.dayHasToBe = day;
            weatherChange.weatherHasToBe = weather;
            // Must come before updateWeather, which reloads every value from PlayerPrefs and
            // overwrites the fields set above.
            saveAll();
            weatherChange.updateWeather();
            if (hudPause)
            {
                hudPause.onResume();
            }
            if(GameObject.FindObjectOfType<ButtonBackScript>() != null)
            {
                GameObject.FindObjectOfType<ButtonBackScript>().OpenedObject.RemoveAt(GameObject.FindObjectOfType<ButtonBackScript>().OpenedObject.Count - 1);
            }
            gameObject.SetActive(false);
        }
    }

    public void changeWeaterToClear()
    {
        HUDClickSound.playClickSound();
        setWeather(true, false, false, false);
    }
    public void changeWeaterToFew()
    {
        HUDClickSound.playClickSound();
        setWeather(false, true, false, false);
    }
    public void changeWeaterToScattered()
    {
        HUDClickSound.playClickSound();
        setWeather(false, false, true, false);
    }
    public void changeWeaterToStorm()
    {
        HUDClickSound.playClickSound();
        setWeather(false, false, false, true);
    }

    /// <summary>
    /// Shows the selected image for the chosen option and the normal image for the others, then
    /// stores the index; when no flag is true the index becomes 3.
    /// </summary>
    private void setWeather(bool clear, bool few, bool scattered, bool storm)
    {
        clearNormal.enabled = clear ? false : true;
        clearSelected.enabled = clear ? true : false;
        fewNormal.enabled = few ? false : true;
        fewSelected.enabled = few ? true : false;
        scatteredNormal.enabled = scattered ? false : true;
        scatteredSelected.enabled = scattered ? true : false;
        stormNormal.enabled = storm ? false : true;
        stormSelected.enabled = storm ? true : false;
        weather = clear ? 0 : few ? 1 : scattered ? 2 : 3;
    }
    public void changeHour(int value)
    {
        // Steps the hour by one and wraps within 1 to 12, so 12 up goes to 1 and 1 down goes to
        // 12, while 0 only refreshes; the AM/PM label is refreshed because it depends on whether
        // the hour is 12.
        hour = value > 0 ? (hour + 1 > 12 ? 1 : hour + 1) : (value < 0 ? hour - 1 < 1 ? 12 : hour - 1 : hour);
        textHour.text = ""+hour;
        changeAMPM(0);
    }
    public void changeMinute(int value)
    {
        // Wraps 59 up to 0 and 0 down to 59; minutes below 10 get a leading zero.
        minute = value > 0 ? (minute + 1 >= 60 ? 0 : minute + 1) : (value < 0 ? (minute - 1 < 0 ? 59 : minute - 1) : minute);
        textMinute.text = minute < 10 ? "0" + minute : "" + minute;
    }
    public void changeAMPM(int value)
    {
        // Pressing the already active value flips it: 1 while amPm is 1 becomes -1, and -1 while
        // amPm is -1 becomes 1; 0 leaves amPm unchanged.
        value = amPm == value && amPm == 1 ? -1 : amPm == value && amPm == -1 ? 1 : value;
        amPm = value == 0 ? amPm : value;
        // The label flips at hour 12: amPm 1 reads AM for 1 to 11 but PM at 12, and amPm -1 reads
        // PM for 1 to 11 but AM at 12.
        textAmPm.text = (amPm != 1) != (hour == 12) ? "PM" : "AM";
    }
    public void changeYear(int value)
    {
        // Stepping down below 1990 jumps to the current year instead, and there is no upper bound;
        // month and day are refreshed afterwards since February's length depends on the year.
        year = value == 1 ? year+1 : value == -1 ? year-1 < 1990 ?  System.DateTime.Today.Year  : year-1 : year;
        textYear.text = year+"";
        changeMonth(0);
    }
    public void changeMonth(int value)
    {
        // Month wraps 11 up to 0 and 0 down to 11.
        month = value == 1 ? (month + 1 >= 12 ? 0 : month + 1) : (value == -1 ? (month - 1 < 0 ? 11 : month - 1) : month);
        textMonth.text = monthNames[month];
        changeDay(0);
    }
    public void changeDay(int value)
    {
        // DaysInMonth rejects year 0, so an unset year falls back to 2017 before the lookup.
        if (year == 0)
        {
            year = 2017;
        }
        int a = System.DateTime.DaysInMonth(year, month + 1);
        // Steps wrap within 1 and the month's length; with 0 the day is only capped, so 31 in a
        // 30-day month becomes 30.
        day = value > 0 ? day + 1 > a ? 1 : day + 1 : value < 0 ? day - 1 < 1 ? a : day - 1 : day > a ? a : day;
        textDay.text = day + "";
    }
}
