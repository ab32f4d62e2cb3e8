/*
 * Each time the object is about to render, copies the shared Clock hand angles onto the minute and
 * hour pointers.
 */
using UnityEngine;
public class ClassRoomClock : MonoBehaviour
{
    public GameObject pointerMinutes;
    public GameObject pointerHours;
    private void OnWillRenderObject()
    {
        this.pointerMinutes.transform.localEulerAngles = Clock.MinutesAngle;
        this.pointerHours.transform.localEulerAngles = Clock.HoursAngle;
    }
}
