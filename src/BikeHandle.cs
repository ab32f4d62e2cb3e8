/*
 * Spins this object each frame about its local forward axis, at 1000 degrees per second per unit
 * of player speed.
 */
using UnityEngine;

public class BikeHandle : MonoBehaviour
{
	void Update()
	{
		float sp = Vector3.Magnitude (VariableMgr.PlayerScript.m_velocity);

		// rotate
		transform.Rotate(Vector3.forward * Time.deltaTime * sp * 1000.0f);
	}
	

}
