using UnityEngine;

/// <summary>
/// The gameplay radar on the main camera. Refrences and LevelCompleteListener only switch it on and off
/// (enabled), with the HUD.
/// </summary>
public class Radar : MonoBehaviour
{
}
