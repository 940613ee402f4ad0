using UnityEngine;

/// <summary>
/// On the Manager object. ResetCamera puts the follow camera back to the distance and height that
/// SmoothFollow recorded at level start.
/// </summary>
public class CameraPositionController : MonoBehaviour
{
	public void ResetCamera()
	{
		Camera.main.GetComponent<SmoothFollow>().myDistance = Variables.cameraDistance;
		CameraRotation.y = Variables.cameraHeight;
	}
}
