/*
 * Sets the object's rotation to that of whichever camera is about to render it, in edit mode too,
 * so it stays parallel to that camera's view.
 */
using UnityEngine;

namespace TORVAVIA {
	[ExecuteInEditMode]
	[RequireComponent (typeof (Renderer))]
	[DisallowMultipleComponent]
	public class Billboard : MonoBehaviour{
		void OnWillRenderObject () {
			transform.rotation = Camera.current.transform.rotation;
		}
	}
}
