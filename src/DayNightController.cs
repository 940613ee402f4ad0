using UnityEngine;

/// <summary>
/// On the object tagged DayNightManager: the scene's phase of the day. CameraPreviewCheck shows a
/// level's night preview when it is Night.
/// </summary>
public class DayNightController : MonoBehaviour
{
	public enum DayPhase
	{
		Night,
		Day
	}

	public DayPhase currentPhase = DayPhase.Day;
}
