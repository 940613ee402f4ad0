using UnityEngine;

/// <summary>
/// The player's health points and death flag. Player keeps the flag in step with the HUD bar.
/// </summary>
public class PlayerHealth
{
	private int totalHealth;
	private int currentHealth;
	private bool isDead;

	public PlayerHealth(int health)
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
