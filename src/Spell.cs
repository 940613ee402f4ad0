using UnityEngine;
/// <summary>
///  Declares the spell type
///  spell's common parameters and methods.
///
/// </summary>
public class Spell : MonoBehaviour {

	protected ParticleSystem spellParticles;
	protected Transform spellTransform;

	private Transform targetEnemy;
	
	private float spellTurnSpeed;
	private float projectileSpeed;
	private float searchRadius;
	private float fieldOfViewAngle;

	protected bool isSpellThrown;
	private bool targetFound;

	private Vector3 startingPos;
	/// <summary>
	/// initializer of common spell variables
	/// </summary>
	/// <param name="projectileSpeed">Projectile speed.</param>
	public void initializeParamters(float projectileSpeed)
	{
		spellParticles = GetComponent<ParticleSystem>();
		spellTransform = transform;
		this.projectileSpeed = projectileSpeed;
		spellTurnSpeed = 3.0f;
		searchRadius = 150.0f;
		fieldOfViewAngle = 130.0f;
		isSpellThrown = false;
		targetFound = false;
		// Recorded once at initialization; the spell's later movement does not update it.
		startingPos = spellTransform.position;
	}

	/// <summary>
	/// Moves the spell (for example thunder, fire) forward.
	/// if a target was found, turns toward it by calling lookAtTarget method.(UtilityFunctions)
	/// 
	/// </summary>
	public void projectile()
	{
		// A target destroyed in flight compares equal to null; the spell then flies straight on.
		if (targetFound && targetEnemy != null)
		{
			// Steering happens before the move, so each frame's step uses the newly turned
			// heading.
			UtilityFunctions.lookAtTarget(spellTransform, targetEnemy, spellTurnSpeed);
		}

		// Translate defaults to local space, so this follows the current facing. At speed 15, half
		// a second covers 7.5 units.
		transform.Translate(Vector3.forward * Time.deltaTime * projectileSpeed);
	}

	/// <summary>
	/// Searches around the spell for any enemies in the range.
	/// </summary>
	public void searchEnemy()
	{	
		Collider[] targetColliders = Physics.OverlapSphere (spellTransform.position, searchRadius);

		for (int i = 0; i < targetColliders.Length; i++)
		{
			if (targetColliders[i].CompareTag("Enemy"))
			{
				// Takes the first Enemy in overlap order within 65 degrees of forward (half of
				// 130), not the nearest. With none found, the spell flies straight.
				Vector3 targetDir = targetColliders[i].transform.position - spellTransform.position;
				var angle = Vector3.Angle(targetDir, spellTransform.forward);
				if (angle < fieldOfViewAngle * 0.5f)
				{
					targetEnemy = targetColliders[i].transform;
					targetFound = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Throws the spell.
	/// </summary>
	public void throwSpell()
	{
		isSpellThrown = true;
	}
		
}
