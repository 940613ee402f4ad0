/*
 * Picks one entry of body_parts at random on wake and gives it a Rigidbody, BoxCollider and
 * AddForce, then unparents it so it moves on its own.
 */
using UnityEngine;

public class ApplyForceOnRandomPart : MonoBehaviour {

	public GameObject[] body_parts;

	// Use this for initialization
	void Awake () {
	
		int partIndex = Random.Range (0, body_parts.Length);

		body_parts [partIndex].AddComponent<Rigidbody> ();
		body_parts [partIndex].AddComponent<BoxCollider> ();
		body_parts [partIndex].AddComponent<AddForce> ();
		body_parts [partIndex].transform.parent = null;
	}
	

}
