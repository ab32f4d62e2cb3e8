/*
 * Spawns NumberOfNPC objects at the origin, each showing a yellow "@" at size 96. SpawnType 0 uses
 * a TextMeshPro component for every object, and any other value uses the built-in TextMesh with
 * TheFont. This lets the cost of the two text systems be compared.
 */
using UnityEngine;

namespace TMPro.Examples
{
	public class Benchmark03 : MonoBehaviour
	{
		public int SpawnType;

		public int NumberOfNPC = 12;

		public Font TheFont;

		private void Awake()
		{
		}

		private void Start()
		{
			for (int i = 0; i < NumberOfNPC; i++)
			{
				if (SpawnType == 0)
				{
					GameObject go = new GameObject();
					go.transform.position = new Vector3(0f, 0f, 0f);
					TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
					textMeshPro.alignment = TextAlignmentOptions.Center;
					textMeshPro.fontSize = 96f;
					textMeshPro.text = "@";
					// RGBA 255, 255, 0, 255 is opaque yellow.
					textMeshPro.color = new Color32(byte.MaxValue, byte.MaxValue, 0, byte.MaxValue);
				}
				else
				{
					GameObject go = new GameObject();
					go.transform.position = new Vector3(0f, 0f, 0f);
					TextMesh textMesh = go.AddComponent<TextMesh>();
					// A TextMesh renders with its font's material, so TheFont must be assigned for
					// this branch to work.
					textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
					textMesh.font = TheFont;
					textMesh.anchor = TextAnchor.MiddleCenter;
					textMesh.fontSize = 96;
					textMesh.color = new Color32(byte.MaxValue, byte.MaxValue, 0, byte.MaxValue);
					textMesh.text = "@";
				}
			}
		}
	}
}
