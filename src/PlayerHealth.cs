using UnityEngine;

/// <summary>
/// The player's health points and death flag, kept as an NPC's are. Player keeps the flag in step
/// with the HUD bar.
/// </summary>
public class PlayerHealth : NPCHealth
{
	public PlayerHealth(int health) : base(health)
	{
	}
}
