// Stand-in for EasyTouch Controls' on-screen joystick: keeps its axis settings; the pad input comes from the host.
using System;
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
	public ETCAxis axisY = new ETCAxis();
}

[Serializable]
public class ETCAxis
{
	public bool enable = true;
}
