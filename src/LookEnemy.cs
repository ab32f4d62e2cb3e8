/*
 * Casts a ray from one unit above this object along its forward axis, up to size units or to the
 * first hit on layerMask. It then turns the object on the horizontal plane toward the
 * "Enemy"-tagged object that lies nearest that ray. LookGirl stores the ray's ends in pos1 and
 * pos2, and Update draws them with the LineRenderer every frame, so the line keeps showing the
 * last LookGirl result.
 */
using UnityEngine;

public class LookEnemy : MonoBehaviour 
{
	public LayerMask layerMask;

	GameObject TargetObj;

	LineRenderer lineRenderer;
	Vector3 pos1;
	Vector3 pos2;
	Ray ray;

	/// <summary>
	/// The same limit serves as the ray length and as the enemy range, in world units.
	/// </summary>
	float size = 300;

	void Start ()
	{
		lineRenderer = this.GetComponent<LineRenderer>();
	}

	float distance_vertex(Vector3 p1, Vector3 p2)
	{
		return Mathf.Pow( ( p2.x - p1.x ) * ( p2.x - p1.x ) + ( p2.y - p1.y ) * ( p2.y - p1.y ) + ( p2.z - p1.z ) * ( p2.z - p1.z ), 1.0f/2.0f );
	}

	float length_vector(Vector3 v)
	{
		return Mathf.Pow( ( v.x * v.x + v.y * v.y + v.z * v.z ), 1.0f/2.0f );
	}

	Vector3 cross_vector( Vector3 vl, Vector3 vr )
	{
		Vector3 prod;
		prod.x = vl.y * vr.z - vl.z * vr.y;
		prod.y = vl.z * vr.x - vl.x * vr.z;
		prod.z = vl.x * vr.y - vl.y * vr.x;
		return prod;
	}

	/// <summary>
	/// Finds the perpendicular distance from P to the infinite line through A and B: |AB × AP| is a
	/// parallelogram area, and dividing it by the base |AB| gives the height. For example,
	/// A=(0,0,0), B=(2,0,0) and P=(1,3,0) give 6/2 = 3. If A equals B, this divides by zero.
	/// </summary>
	float Distance_DotAndLine(Vector3 P, Vector3 A, Vector3 B )
	{
		Vector3 u;
		u.x = B.x - A.x;
		u.y = B.y - A.y;
		u.z = B.z - A.z;
		
		Vector3 v;
		v.x = P.x - A.x;
		v.y = P.y - A.y;
		v.z = P.z - A.z;
		
		float normal = length_vector( cross_vector( u, v ) );
		float bottom = distance_vertex( A, B );
		float ret = normal / bottom;
		return ret;
	}

	double dot_product(Vector3 vl, Vector3 vr )
	{
		return ( vl.x * vr.x + vl.y * vr.y + vl.z * vr.z );
	}

	/// <summary>
	/// Returns true when P lies at or ahead of A along AB, meaning AP projects onto AB with a
	/// non-negative length. Only the sign is used, so normalizing u does not change the answer.
	/// </summary>
	bool NearPosOnLine(Vector3 P, Vector3 A, Vector3 B )
	{
		Vector3 u;
		u.x = B.x - A.x;
		u.y = B.y - A.y;
		u.z = B.z - A.z;
			
		Vector3 v;
		v.x = P.x - A.x;
		v.y = P.y - A.y;
		v.z = P.z - A.z;
				
		u.Normalize();
		double dot = dot_product(u, v);
		if( dot < 0 )
			return false;
		return true;
	}

	public void LookGirl()
	{
		pos1 = this.transform.position + this.transform.up * 1;
		pos2 = pos1 + this.transform.forward * size;
		
		ray.origin = pos1;
		ray.direction = this.transform.forward;
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, size, layerMask))
		{
			pos2 = hit.point;
		}

		GameObject[] gameObjlist = GameObject.FindGameObjectsWithTag("Enemy");

		float minDistance = 1000000;

		TargetObj = null;
		foreach (GameObject gameObj in gameObjlist)
		{
			float disLen = Vector3.Distance( pos1, pos2 );
			float dis = Vector3.Distance( pos1, gameObj.transform.position );
			// An enemy qualifies only if it is closer to pos1 than the ray end, so nothing beyond
			// a hit surface counts, and also within size. Among these, the one with the smallest
			// perpendicular distance that is not behind pos1 wins.
			if( dis < disLen && dis < size )
			{

				float distance = Distance_DotAndLine( gameObj.transform.position, pos1, pos2 );
				if (minDistance > distance)
				{
					bool bRet = NearPosOnLine( gameObj.transform.position, pos1, pos2 );

					if( bRet )
					{
						minDistance = distance;
						TargetObj = gameObj;
					}
				}			
			}
		}

		if(TargetObj != null )
		{
		Vector3 TargetPos = TargetObj.transform.position - this.transform.position;
			// Setting y to zero makes the rotation a pure turn about the vertical axis, so the
			// object does not tilt toward enemies above or below it.
			TargetPos.y = 0;

			Quaternion wantedRotation = Quaternion.LookRotation( TargetPos, Vector3.up );
			this.transform.rotation = wantedRotation;

		}
	}

	void Update ()
	{
		lineRenderer.SetPosition(0, pos1);
		lineRenderer.SetPosition(1, pos2);
	}
}
