using UnityEngine;

/// <summary>
/// An NPC's health points and death flag (EnemyHealthController, NPCEnemy; PlayerHealth too).
/// </summary>
public class NPCHealth
{
	private int totalHealth;
	private int currentHealth;
	private bool isDead;

	public NPCHealth(int health)
	{
		totalHealth = currentHealth = health;
		isDead = false;
	}

	public bool getDeathStatus()
	{
		return isDead;
	}

	public void setDeathStatus(bool status)
	{
		isDead = status;
	}

	// Health stops at 0, and reaching it marks the death.
	public void reduceHealth(int damage)
	{
		currentHealth = currentHealth > damage ? currentHealth - damage : 0;
		if (currentHealth == 0)
		{
			isDead = true;
		}
	}

	public int getCurrentHealth()
	{
		return currentHealth;
	}

	public int getTotalHealth()
	{
		return totalHealth;
	}
}
