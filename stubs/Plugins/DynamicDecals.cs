// Stand-in for Dynamic Decals' projection pools: named pools of projections; a Projection set to a pool joins it while enabled.
using System.Collections.Generic;
using UnityEngine;

public enum FadeMethod { Both }

public class ProjectionPool
{
	static readonly Dictionary<string, ProjectionPool> pools = new Dictionary<string, ProjectionPool>();

	public List<PoolItem> activePool = new List<PoolItem>();

	/// Projections told to fade leave the pool at the next GetPool, so a caller may fade while it walks activePool.
	public static ProjectionPool GetPool(string name)
	{
		ProjectionPool pool;
		if (!pools.TryGetValue(name, out pool))
		{
			pool = new ProjectionPool();
			pools[name] = pool;
		}
		pool.activePool.RemoveAll(i => i.Projection.fading || !(i.Projection && i.Projection.isActiveAndEnabled));
		return pool;
	}
}

public class PoolItem
{
	public Projection Projection;
}

/// A box projection: its object's transform spans a unit cube. A faded one hides at the end of its fade.
public class Projection : MonoBehaviour
{
	public string pool;
	public bool fading;

	void OnEnable()
	{
		fading = false;
		if (pool != null) ProjectionPool.GetPool(pool).activePool.Add(new PoolItem { Projection = this });
	}

	void Hide() { gameObject.SetActive(false); }

	/// Above zero when the point is inside the box.
	public float CheckIntersecting(Vector3 point)
	{
		Vector3 p = transform.InverseTransformPoint(point);
		return 0.5f - Mathf.Max(Mathf.Abs(p.x), Mathf.Max(Mathf.Abs(p.y), Mathf.Abs(p.z)));
	}

	public void Fade(FadeMethod method, float delay, float hold, float duration)
	{
		fading = true;
		Invoke(nameof(Hide), delay + hold + duration);
	}
}
