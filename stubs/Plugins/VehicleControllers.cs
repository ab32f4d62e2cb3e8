// Stand-in for the car and motorcycle controller assets (SCC_Inputs, RMCRealisticMotorcycleController): a plain drive on the
// assets' default input axes ("Vertical" throttle, "Horizontal" steering) that keeps to the height the vehicle started at;
// OnJump lifts the vehicle, which falls back to that height.
using UnityEngine;

public class SCC_Inputs : VehicleDrive
{
	public SCC_Inputs() : base(12f) { }
}

public class RMCRealisticMotorcycleController : VehicleDrive
{
	public RMCRealisticMotorcycleController() : base(10f) { }
}

public abstract class VehicleDrive : MonoBehaviour
{
	readonly float m_MaxSpeed;
	float m_Ground;

	protected VehicleDrive(float maxSpeed) { m_MaxSpeed = maxSpeed; }

	void Start() { m_Ground = transform.position.y; }
	public void OnJump() { GetComponent<Rigidbody>().velocity += Vector3.up * 5f; }

	// Sets the body's velocity for this step: forward by the throttle, turning by the steering, falling back to the ground.
	void FixedUpdate()
	{
		Rigidbody rb = GetComponent<Rigidbody>();
		transform.Rotate(0f, Input.GetAxis("Horizontal") * 90f * Time.deltaTime, 0f);
		Vector3 v = transform.forward * (Input.GetAxis("Vertical") * m_MaxSpeed);
		v.y = rb.velocity.y - 9.81f * Time.deltaTime;
		if (transform.position.y <= m_Ground && v.y < 0f)
		{
			v.y = 0f;
			transform.position = new Vector3(transform.position.x, m_Ground, transform.position.z);
		}
		rb.velocity = v;
	}
}
