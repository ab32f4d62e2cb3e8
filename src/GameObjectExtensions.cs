/*
 * Returns the first GameObject, among self and its descendants, whose name matches exactly, or
 * null if none does.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static GameObject FindDeep(this GameObject self, string name, bool includeInactive = false)
	{
		Transform[] trs= self.GetComponentsInChildren<Transform>(includeInactive);
		foreach (Transform t in trs)
		{
			if (t.name == name)
			{
				return t.gameObject;

			}
		}

		return null;
	}
}
