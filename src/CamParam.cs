/// <summary>
/// Camera presets, valued as CameraMode.SetCameraMode's modes.
/// </summary>
public class CamParam
{
	public enum EType
	{
		eCamCar		= 1,	// far: vehicles and big mode
		eCamNormal	= 2,	// middle
		eCamStudent	= 4,	// first person: photo camera, bicycle
		eCamRobo	= 5,	// very far: the robot
		eCamAR		= 6,	// behind the shoulder: the rifle
	}
}
