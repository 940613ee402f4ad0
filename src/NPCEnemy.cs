using UnityEngine;

/// <summary>
/// An Enemy-tagged creature that spells hurt: the fire ball takes 2 health, the thunder ball 4.
/// </summary>
public class NPCEnemy : NPC
{
	public int health = 10;
	private NPCHealth npcHealth;

	void Awake()
	{
		npcHealth = new NPCHealth(health);
	}

	public void getHit(int damage)
	{
		npcHealth.reduceHealth(damage);
	}

	public int getCurrentHealth()
	{
		return npcHealth.getCurrentHealth();
	}
}
