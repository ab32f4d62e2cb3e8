/*
 * Once the rigidbody has stayed below 0.5 speed for over a second, it becomes kinematic. Its
 * colliders can optionally become triggers, and this component removes itself. An object falling
 * below y = -10 is destroyed.
 */
using UnityEngine;

public class RigidBodyDelete : MonoBehaviour
{
	private float Count;
	private bool Flag;
	private Rigidbody rid;
	public bool bTrigger = true;

	void Start()
	{
		rid = transform.GetComponent<Rigidbody>();
	}

	void Update()
	{
		// Without a rigidbody only the fall check runs.
		if (!Flag && rid)
		{
			float speed = rid.velocity.magnitude;
			// Slow time restarts from zero whenever the speed rises again.
			if (0.5f > speed)
			{
				Count += Time.deltaTime;
				if (1.0f < Count)
				{
					if (bTrigger)
					{
						CapsuleCollider capcol = GetComponent<CapsuleCollider>();
						if (capcol)
						{
							capcol.isTrigger = true;
						}
						BoxCollider boxcol = GetComponent<BoxCollider>();
						if (boxcol)
						{
							boxcol.isTrigger = true;
						}
					}

					rid.isKinematic = true;
					Destroy(this);
					Flag = true;
				}
			}
			else
			{
				Count = 0f;
			}
		}
		if(transform.position.y < -10)
		{
			Destroy(this.gameObject);
			Destroy(this);
		}
	}
}
