using UnityEngine;

/// <summary>
/// ThunderBallController.cs
/// Moves the thunder ball forward and, if an enemy was found in front of it when it was spawned,
/// turns it toward that enemy.
/// </summary>
public class ThunderBallController : Spell 
{
	
	private GameObject thunderBallExplosion;

	private void Awake()
	{
		thunderBallExplosion = (GameObject)Resources.Load ("Effects/ThunderBallExplosion");
		// Faster than the fire ball's 15 units per second.
		initializeParamters (25.0f);
		spellParticles.Play();
		searchEnemy ();
	}

	/// <summary>
	/// Update is called once per frame.
	///  moves thunder ball on its forward direction.
	/// </summary>
	private void Update()
	{
		if (isSpellThrown) {
			projectile ();	
		}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// if collides with an emeny, damages the enemy and destroyes the thunder ball.
	/// does an explotion effect at the point an enemy is collided.
	/// </summary>
	/// <param name="obj">The collider the thunder ball has collided with</param>
	private void OnTriggerEnter(Collider obj)
	{
		if (obj.CompareTag("Enemy")) 
		{
			// Deals 4 damage, twice the fire ball's. Only Enemy-tagged colliders trigger this.
			obj.GetComponent<NPCEnemy>().getHit(4);
			Instantiate(thunderBallExplosion, transform.position, transform.rotation);
			Destroy(spellTransform.gameObject);
		}
	}
}
