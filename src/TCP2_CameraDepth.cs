/*
 * Sets or clears only the Depth flag of the camera's depthTextureMode to match RenderDepth, each
 * time the component is enabled or edited in the Inspector.
 */
using UnityEngine;

//Enables _CameraDepthTexture by code when in Deferred rendering path

[ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class TCP2_CameraDepth : MonoBehaviour
{
	public bool RenderDepth = true;

	void OnEnable ()
	{
		SetCameraDepth();
	}

	void OnValidate ()
	{
		SetCameraDepth();
	}

	void SetCameraDepth()
	{
		var cam = GetComponent<Camera>();

		if (RenderDepth)
		{
			cam.depthTextureMode |= DepthTextureMode.Depth;
		}
		else
		{
			cam.depthTextureMode &= ~DepthTextureMode.Depth;
		}
	}
}
