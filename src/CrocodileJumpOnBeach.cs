using UnityEngine;

/// <summary>
/// The beach where a crocodile jumps at the player on land. Each water contact of the player resets it:
/// not triggered, timer back to 3 seconds.
/// </summary>
public class CrocodileJumpOnBeach : MonoBehaviour
{
	public bool TriggeredLand;
	public float timer = 3;
}
