/*
 * Returns the first GameObject, among self's own object and its descendants, whose name matches
 * exactly, or null if none does.
 */
using UnityEngine;

public static class ComponentExtensions2
{
	public static GameObject FindDeep(this Component self, string name, bool includeInactive = false)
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
