// Stand-in for UnityEngine.AI's NavMeshAgent: walks in a straight line to its destination at its speed, no mesh.

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;

		Vector3 m_Destination;
		bool m_HasPath;

		/// <summary>True from SetDestination until the agent arrives (or Warp).</summary>
		public bool hasPath { get { return m_HasPath; } }

		/// <summary>The path is the straight line, found at once.</summary>
		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			m_HasPath = false;
			return true;
		}

		// Steps toward the destination, facing the way it walks (yaw only), and stops within 0.01.
		void Update()
		{
			if (!m_HasPath) return;
			Vector3 to = m_Destination - transform.position;
			float left = to.magnitude;
			if (left > 0.01f)
			{
				Vector3 dir = to.normalized;
				transform.position += dir * Mathf.Min(speed * Time.deltaTime, left);
				dir.y = 0f;
				if (speed > 0f && dir.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(dir);
				left = (m_Destination - transform.position).magnitude;
			}
			if (left <= 0.01f) m_HasPath = false;
		}
	}
}
