/*
 * Every frame, fades out over 0.25 every active "Blood" projection that intersects this object's
 * position.
 */
using UnityEngine;

public class MopCollision : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = this.transform.position;

		ProjectionPool pool = ProjectionPool.GetPool("Blood");
		if (pool != null)
		{
			System.Collections.Generic.List<PoolItem> activePool = pool.activePool;
			if (pool.activePool != null)
			{
				foreach (PoolItem item in activePool)
				{
					// -0.0f compares equal to 0, so this test is strictly greater than zero.
					if( item.Projection.CheckIntersecting( pos ) > -0.0f )
					{
						item.Projection.Fade(FadeMethod.Both, 0.0f, 0.0f, 0.25f);
					}
				}
			}			
		}		
	}
}
