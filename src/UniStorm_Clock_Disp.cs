/*
 * Shows the weather system's time and current weather on the UI. Start seeds the weather system's
 * calendar from the system clock and sets the day and night lengths; in GameMode 1 it also sets
 * the start time from the saved hour and minute. Each Update copies the hour and minute into the
 * static Hour and Minute, writes them as text and into the clock object, and swaps the weather
 * sprite when a refresh has been requested. The refresh fires once, more than one second after
 * OnUpdateICon is first called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class UniStorm_Clock_Disp : MonoBehaviour
{
    public Image WeatherImage;

    public Sprite ClearWeatherIcon;

    public Sprite MostlyClearWeatherIcon;

    public Sprite PartlyCloudyWeatherIcon;

    public Sprite MostlyCloudyWeatherIcon;

    public Sprite LightRainWeatherIcon;

    public Sprite HeavyRainWeatherIcon;

    public Sprite ThunderStormsWeatherIcon;

    public Sprite LightSnowWeatherIcon;

    public Sprite HeavySnowWeatherIcon;

    public Sprite FoggyWeatherIcon;

    public Sprite WindyWeatherIcon;

    public bool use12hourclock;

    public Text ClockText;

    public Clock clockObj;

    /// <summary>
    /// Static, so other code can read the last displayed time without a reference to this
    /// component; Update writes it every frame.
    /// </summary>
    public static int Minute;

    public static int Hour = 0;

    private bool bUpdateIconFlag;

    private float IconUpdateCount;
    private void Start()
    {
        VariableMgr.uniStormScript.yearCounter = DateTime.Now.Year;
        VariableMgr.uniStormScript.dayCounter  = DateTime.Now.Day;
        VariableMgr.uniStormScript.monthCounter = DateTime.Now.Month;
        VariableMgr.uniStormScript.dayLength = 45f;
        VariableMgr.uniStormScript.nightLength = 1f;
        if (SaveData.GameMode == 1)
        {
            // Hour times 0.04166667 plus minute times 0.0006944444 turns the saved time into a
            // share of a 24-hour day: 6:30 gives 0.25 + 0.0208, about 0.271.
            float startTime = 0.04166667f * SaveManager.m_data.DayHour;
            startTime     += 0.0006944444f * SaveManager.m_data.DayMinute;
            VariableMgr.uniStormScript.startTime = startTime;
        }
    }

    /// <summary>
    /// Only raises the flag; calls made while a refresh is pending don't restart the one-second
    /// wait.
    /// </summary>
    public void OnUpdateICon()
    {
        bUpdateIconFlag = true;
    }

    private void UpdateIcons()
    {
        Debug.Log("update icon");
        // Each check compares the full weather name exactly; a name that matches none leaves the
        // current sprite in place.
        if (VariableMgr.uniStormScript.weatherString == "Foggy" ) { WeatherImage.sprite = FoggyWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Light Rain") { WeatherImage.sprite = LightRainWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Heavy Rain & Thunder Storm") { WeatherImage.sprite = ThunderStormsWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Heavy Rain (No Thunder)") {
            // Heavy rain is shown as snow when the temperature is 32 or below, and as rain above
            // it.
            if (VariableMgr.uniStormScript.temperature > 32)
            {
                WeatherImage.sprite = HeavyRainWeatherIcon;
            }
            if (VariableMgr.uniStormScript.temperature <= 32)
            {
                WeatherImage.sprite = HeavySnowWeatherIcon;
            }
        }
        if (VariableMgr.uniStormScript.weatherString == "Light Snow") { WeatherImage.sprite = LightSnowWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Heavy Snow") { WeatherImage.sprite = HeavySnowWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Clear") { WeatherImage.sprite = ClearWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Mostly Clear") { WeatherImage.sprite = MostlyClearWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Partly Cloudy") { WeatherImage.sprite = PartlyCloudyWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Mostly Cloudy") { WeatherImage.sprite = MostlyCloudyWeatherIcon; }
        if (VariableMgr.uniStormScript.weatherString == "Falling Fall Leaves") { WeatherImage.sprite = WindyWeatherIcon; }
    }

    private void Update()
    {
        Hour = VariableMgr.uniStormScript.hourCounter;
        Minute = VariableMgr.uniStormScript.minuteCounter;
        string text = VariableMgr.uniStormScript.yearCounter  + "/" + VariableMgr.uniStormScript.monthCounter + "/" + VariableMgr.uniStormScript.dayCounter + "/";
        // The 24-hour text leaves out the date prefix built above and pads only the minute, so
        // 9:05 reads "Time:9:05".
        if (!use12hourclock)
        {
            ClockText.text = "Time:" + Hour + ":" + Minute.ToString("00");
        }
        if (use12hourclock)
        {
            // Hours 0 to 11 show AM and 12 to 23 PM, with 0 and 12 shown as 12: 00:05 shows
            // "AM 12:05", 12:05 "PM 12:05" and 13:00 "PM 01:00".
            if (Hour <= 11)
            {
                ClockText.text = text + "AM " + (Hour == 0 ? 12 : Hour).ToString("00") + ":" + Minute.ToString("00");
            }
            if (Hour >= 12)
            {
                int num = Hour == 12 ? 12 : Hour - 12;
                ClockText.text = text + "PM " + num.ToString("00") + ":" + Minute.ToString("00");
            }
        }
        clockObj.minutes = Minute;
        clockObj.hour = Hour;
        if (bUpdateIconFlag)
        {
            IconUpdateCount += Time.deltaTime;
            if (IconUpdateCount > 1f)
            {
                UpdateIcons();
                IconUpdateCount = 0f;
                bUpdateIconFlag = false;
            }
        }
    }
}
