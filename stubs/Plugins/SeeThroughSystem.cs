// Stand-in for the see-through (x-ray) camera effect: keeps its transparency; nothing is drawn.
using UnityEngine;

public class SeeThroughSystem : MonoBehaviour
{
	public float transparency;
}
