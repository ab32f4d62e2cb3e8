// Stand-in for the car and motorcycle controller assets (SCC_Inputs, RMCRealisticMotorcycleController): OnJump lifts the vehicle's Rigidbody; no driving model.
using UnityEngine;

public class SCC_Inputs : MonoBehaviour
{
	public void OnJump() { GetComponent<Rigidbody>().velocity += Vector3.up * 5f; }
}

public class RMCRealisticMotorcycleController : MonoBehaviour
{
	public void OnJump() { GetComponent<Rigidbody>().velocity += Vector3.up * 5f; }
}
