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
		Dawn,
		Day,
		Dusk
	}

	public DayPhase currentPhase = DayPhase.Day;
}
