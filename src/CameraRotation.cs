using UnityEngine;

/// <summary>
/// The follow camera's requested yaw (x, set by SmoothFollow's view presets plus rotationFactor) and
/// height (y, which SmoothFollow eases toward and keeps above a floor).
/// </summary>
public static class CameraRotation
{
	public static float x;
	public static float y;
	public static float rotationFactor;
}
