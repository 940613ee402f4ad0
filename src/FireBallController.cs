using UnityEngine;
/// <summary>
/// Fire ball controller.
/// Moves the fire ball forward and, if an enemy was found in front of it when it was spawned,
/// turns it toward that enemy.
/// </summary>
public class FireBallController : Spell 
{

	private GameObject fireBallExplosion;

	private void Awake()
	{
		fireBallExplosion = (GameObject)Resources.Load("Effects/FireBallExplosion");
		// Must run before searchEnemy, which reads spellTransform set here.
		initializeParamters(15.0f);
		spellParticles.Play ();
		searchEnemy ();
	}

	/// <summary>
	/// Update is called once per frame
	/// moves fireball on its forward direction.
	/// </summary>
    private void Update()
    {
		if (isSpellThrown)
		{
			projectile();
		}
    }

	/// <summary>
	/// Raises the trigger enter event.
	/// if collides with an emeny, damages the enemy and destroyes the fire ball.
	/// does an explotion effect at the point an enemy is collided.
	/// </summary>
	/// <param name="obj">The collider the fire ball has collided with</param>
	private void OnTriggerEnter(Collider obj)
	{
		if (obj.CompareTag("Enemy")) 
		{
			// Only Enemy-tagged colliders react; the ball passes through everything else. Deals 2
			// damage.
			obj.GetComponent<NPCEnemy>().getHit(2);
			Instantiate(fireBallExplosion, transform.position, transform.rotation);
			// spellTransform is this object's own transform, so this destroys the fire ball
			// itself.
			Destroy(spellTransform.gameObject);
		}
	}

		

}
