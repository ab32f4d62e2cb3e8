/*
 * Each frame sets two pointer objects' local z rotation from minutes and hour, and publishes the
 * angles in static fields.
 */
using UnityEngine;

public class Clock : MonoBehaviour 
{
	public int minutes;
	public int hour;
	public GameObject pointerMinutes;
	public GameObject pointerHours;

	public static Vector3 MinutesAngle;
	public static Vector3 HoursAngle;

	void Update () 
	{
		var angle_360_to_12_sec = 6 * minutes;
		// 30° per hour plus 0.5° per minute, so 3:30 gives 105°.
		var angle_360_to_12_min = 360/12 * hour + 0.5f * minutes;

		MinutesAngle = new Vector3(0f, 0f, angle_360_to_12_sec);
		HoursAngle = new Vector3(0f, 0f, angle_360_to_12_min);

		pointerMinutes.transform.localEulerAngles = MinutesAngle;
		pointerHours.transform.localEulerAngles = HoursAngle;
	}
}
