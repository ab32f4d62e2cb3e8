/*
 * Spins the pedals about their local X axis, in degrees per second, at 60 times the player's
 * velocity magnitude plus g_speed.
 */
using UnityEngine;

public class BikePedal : MonoBehaviour {


	void Update () {
		float folow = (VariableMgr.PlayerScript.m_velocity.magnitude + VariableMgr.PlayerScript.g_speed) * 60f;
		transform.Rotate(Vector3.right * Time.deltaTime* folow);
	}
}
