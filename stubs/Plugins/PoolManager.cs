// Stand-in for the pooling asset behind PoolManager: real pooling of inactive copies of a prefab; Spawn reactivates one and sends OnSpawn.
using System.Collections.Generic;
using UnityEngine;

/// Copies destroyed with their scene are dropped from the pools. A pool grows when all of its copies are in use.
public static class PoolManager
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static void CreatePool(GameObject prefab, int size)
	{
		List<GameObject> pool = Pool(prefab);
		while (pool.Count < size)
			pool.Add(Copy(prefab));
	}

	/// The last three arguments (the game always passes 2, true, -1) are taken as the asset's spawn options and ignored.
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, int a, bool b, int c)
	{
		List<GameObject> pool = Pool(prefab);
		GameObject obj = pool.Find(o => !o.activeSelf);
		if (obj == null)
		{
			obj = Copy(prefab);
			pool.Add(obj);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActive(true);
		obj.SendMessage("OnSpawn", null, SendMessageOptions.DontRequireReceiver);
		return obj;
	}

	public static void Despawn(GameObject obj)
	{
		obj.SetActive(false);
	}

	static List<GameObject> Pool(GameObject prefab)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab] = pool;
		}
		pool.RemoveAll(o => o == null);
		return pool;
	}

	static GameObject Copy(GameObject prefab)
	{
		GameObject obj = Object.Instantiate(prefab);
		obj.SetActive(false);
		return obj;
	}
}
