using UnityEngine;

/// <summary>
/// On the main camera, beside CameraMode. It orbits CameraMode's TargetObj at Distance, pitched by
/// Tilt and turned to Rotation (yaw, degrees), and sets its whole pose each LateUpdate. The pad's
/// rotation input (Pad.m_RotationX/Y) turns it.
/// </summary>
public class OrbitCam : MonoBehaviour
{
	public float Distance = 2.7f;
	public float Tilt = 15f;				// pitch in degrees, looking down when positive
	public float Rotation;					// yaw in degrees; the target's yaw puts the camera behind it
	public bool FollowBehind;				// swing behind the target when the pad lets go
	public float FollowRotationOffset;		// added to the target's yaw when following
	public bool Smoothing = true;			// ease toward Rotation, else snap to it
	public bool bAutoFollow;				// swing behind even while the pad turns
	public float RotateSpeed = 120f;		// degrees a second at full pad
	public float SmoothSpeed = 5f;
	public float MinTilt = -30f;
	public float MaxTilt = 70f;

	private Transform	m_Target;
	private float		m_Yaw;

	void Awake()
	{
		// Awake, as TPSPlayer.Start calls ForceFollowBehind.
		m_Target = GetComponent<CameraMode>().TargetObj.transform;
	}

	/// <summary>
	/// Puts the camera straight behind the target at once.
	/// </summary>
	public void ForceFollowBehind()
	{
		Rotation = m_Target.eulerAngles.y + FollowRotationOffset;
		m_Yaw = Rotation;
	}

	void LateUpdate()
	{
		Rotation += Pad.m_RotationX * RotateSpeed * Time.deltaTime;
		Tilt = Mathf.Clamp( Tilt - Pad.m_RotationY * RotateSpeed * Time.deltaTime, MinTilt, MaxTilt );
		if( bAutoFollow || ( FollowBehind && Pad.m_RotationX == 0f ) )
		{
			Rotation = m_Target.eulerAngles.y + FollowRotationOffset;
		}

		if( Smoothing )
		{
			m_Yaw = Mathf.LerpAngle( m_Yaw, Rotation, Time.deltaTime * SmoothSpeed );
		}
		else
		{
			m_Yaw = Rotation;
		}

		Quaternion rot = Quaternion.Euler( Tilt, m_Yaw, 0f );
		transform.rotation = rot;
		transform.position = m_Target.position - rot * Vector3.forward * Distance;
	}
}
