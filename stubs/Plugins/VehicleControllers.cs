// Stand-in for the car and motorcycle controller assets (SCC_Inputs, RMCRealisticMotorcycleController): a plain drive on the
// assets' default input axes ("Vertical" throttle, "Horizontal" steering) that keeps to the height the vehicle started at;
// OnJump lifts the vehicle, which falls back to that height.
using UnityEngine;

public class SCC_Inputs : MonoBehaviour
{
	public float maxSpeed = 12f;
	float m_Ground;

	void Start() { m_Ground = transform.position.y; }
	void FixedUpdate() { VehicleDrive.Step(this, maxSpeed, m_Ground); }
	public void OnJump() { GetComponent<Rigidbody>().velocity += Vector3.up * 5f; }
}

public class RMCRealisticMotorcycleController : MonoBehaviour
{
	public float maxSpeed = 10f;
	float m_Ground;

	void Start() { m_Ground = transform.position.y; }
	void FixedUpdate() { VehicleDrive.Step(this, maxSpeed, m_Ground); }
	public void OnJump() { GetComponent<Rigidbody>().velocity += Vector3.up * 5f; }
}

static class VehicleDrive
{
	// Sets the body's velocity for this step: forward by the throttle, turning by the steering, falling back to the ground.
	internal static void Step(Component c, float maxSpeed, float ground)
	{
		Transform t = c.transform;
		Rigidbody rb = c.GetComponent<Rigidbody>();
		t.Rotate(0f, Input.GetAxis("Horizontal") * 90f * Time.deltaTime, 0f);
		Vector3 v = t.forward * (Input.GetAxis("Vertical") * maxSpeed);
		v.y = rb.velocity.y - 9.81f * Time.deltaTime;
		if (t.position.y <= ground && v.y < 0f)
		{
			v.y = 0f;
			t.position = new Vector3(t.position.x, ground, t.position.z);
		}
		rb.velocity = v;
	}
}
