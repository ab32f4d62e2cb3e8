using UnityEngine;

/// <summary>
/// Turns the head bone toward a target after the animation has posed it. Look and EndLook may be
/// called every frame; blend is the time in seconds to turn toward the target or back.
/// </summary>
public class SmoothLookAnim : MonoBehaviour
{
	public Transform HeadBone;			// the "Head" child when not set

	private Transform	m_Target;
	private Vector3		m_Focus;		// the point the head turns to, eased toward the target
	private float		m_Weight;
	private float		m_Blend = 0.5f;

	void Start()
	{
		if( HeadBone == null )
		{
			HeadBone = this.FindDeep( "Head" ).transform;
		}
	}

	/// <summary>
	/// Where the head is looking now; a new look starts from here.
	/// </summary>
	public void SetFocusPosition( Vector3 pos )
	{
		m_Focus = pos;
	}

	public void Look( Transform target, float blend )
	{
		m_Target = target;
		m_Blend = blend;
	}

	public void EndLook( float blend )
	{
		m_Target = null;
		m_Blend = blend;
	}

	void LateUpdate()
	{
		float step = Time.deltaTime / m_Blend;
		if( m_Target )
		{
			m_Focus = Vector3.Lerp( m_Focus, m_Target.position, step );
			m_Weight = Mathf.MoveTowards( m_Weight, 1f, step );
		}
		else
		{
			m_Weight = Mathf.MoveTowards( m_Weight, 0f, step );
		}
		if( m_Weight <= 0f )	return;

		Quaternion look = Quaternion.FromToRotation( HeadBone.forward, m_Focus - HeadBone.position ) * HeadBone.rotation;
		HeadBone.rotation = Quaternion.Slerp( HeadBone.rotation, look, m_Weight );
	}
}
