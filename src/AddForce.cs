using UnityEngine;

/// <summary>
/// Added by ApplyForceOnRandomPart beside a Rigidbody on a limb of a killed body: pushes it once, up and
/// to a random side, so the limb flies off.
/// </summary>
public class AddForce : MonoBehaviour
{
	public float force = 500f;

	void Start()
	{
		Vector3 direction = new Vector3(Random.Range(-1f, 1f), 1f, Random.Range(-1f, 1f));
		GetComponent<Rigidbody>().AddForce(direction * force);
		// The limb is off its body now: its DeAttachParent starts the countdown that removes it.
		DeAttachParent limb = GetComponent<DeAttachParent>();
		if (limb != null) limb.ParentNull = true;
	}
}
