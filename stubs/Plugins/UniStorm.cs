// Stand-in for UniStorm Mobile's weather system: a real day clock (startTime advanced by dayLength/nightLength) and the weather fields kept; no sky, light or sound.
using System;
using UnityEngine;

/// startTime is the time of day as a fraction (0 = 0:00, 0.5 = 12:00). dayLength and nightLength are the real minutes
/// a whole 24-hour cycle would take at the daytime (6:00-18:00) or night rate: dayLength 30 gives 75 s per game hour.
/// Past 1 the clock wraps to 0 and the date moves on a day.
public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
	// weatherForecaster -> weatherString (EditCanvas cycles 3, 8, 11, 12, 1).
	static readonly string[] weatherNames = {
		"Clear", "Foggy", "Mostly Cloudy", "Clear", "Mostly Clear", "Partly Cloudy", "Heavy Rain (No Thunder)",
		"Falling Fall Leaves", "Light Rain", "Partly Cloudy", "Heavy Snow", "Heavy Rain & Thunder Storm", "Light Snow" };

	public float startTime = 0.3f;
	public float dayLength = 45f;
	public float nightLength = 1f;
	public int dayCounter = 1;
	public int monthCounter = 1;
	public int yearCounter = 2018;
	public int weatherForecaster = 3;
	public int temperature = 60;
	public bool useDaySounds = true;
	public bool shadowsDuringDay = true;

	// Computed from startTime, so they are right as soon as it is set. The thousandth of a minute of slack makes a
	// saved hour and minute (UniStorm_Clock_Disp) read back the same.
	public int hourCounter { get { return (int)(startTime * 1440f + 0.001f) / 60 % 24; } }
	public int minuteCounter { get { return (int)(startTime * 1440f + 0.001f) % 60; } }
	public string weatherString { get { return weatherNames[weatherForecaster]; } }

	void Update()
	{
		float hour = startTime * 24f;
		startTime += Time.deltaTime / ((hour >= 6f && hour < 18f ? dayLength : nightLength) * 60f);
		if (startTime >= 1f)
		{
			startTime -= 1f;
			if (++dayCounter > DateTime.DaysInMonth(yearCounter, monthCounter))
			{
				dayCounter = 1;
				if (++monthCounter > 12)
				{
					monthCounter = 1;
					yearCounter++;
				}
			}
		}
	}
}
