/*
 * Holds a serialized material index, exposed read-only through material_ID, together with a choice
 * between matching by material name or by texture name.
 */
using UnityEngine;

public class vFootStepHandler : MonoBehaviour {
	public enum StepHandleType { materialName, textureName }

	[Tooltip("Use this to select a specific material or texture if your mesh has multiple materials, the footstep will play only the selected index.")]
	[SerializeField]
	int materialIndex;

	public StepHandleType stepHandleType;

	public int material_ID
	{
		get { 
			return materialIndex; 
		}
	}
}
