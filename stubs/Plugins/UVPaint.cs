// Stand-in for the iRobi UV decal painter: counts the paints on each object (FullRestore clears them); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace iRobi
{
	public static class UVPaint
	{
		/// Paints made on each object since its last FullRestore.
		public static readonly Dictionary<GameObject, int> paintCount = new Dictionary<GameObject, int>();

		public static void Normalized_DeepAlpha(int value) { }

		public static object DecalColor(Color color) { return color; }

		public static object DecalSize(float size) { return size; }

		public static void Create(GameObject target, Vector3 position, Quaternion rotation, Texture2D texture, params object[] options)
		{
			int count;
			paintCount.TryGetValue(target, out count);
			paintCount[target] = count + 1;
		}

		public static void FullRestore(GameObject target) { paintCount.Remove(target); }
	}
}
