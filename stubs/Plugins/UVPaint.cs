// Stand-in for the iRobi UV decal painter: paint and restore calls are taken and nothing is drawn.
using UnityEngine;

namespace iRobi
{
	public static class UVPaint
	{
		public static void Normalized_DeepAlpha(int value) { }

		public static object DecalColor(Color color) { return color; }

		public static object DecalSize(float size) { return size; }

		public static void Create(GameObject target, Vector3 position, Quaternion rotation, Texture2D texture, params object[] options) { }

		public static void FullRestore(GameObject target) { }
	}
}
