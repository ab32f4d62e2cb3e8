// Stand-in for the screenshot-and-share plug-in script: there is no screen or share sheet here, so Shoot does nothing.
using UnityEngine;

public class CaptureAndShareImage : MonoBehaviour
{
	public void Shoot() { }
}
