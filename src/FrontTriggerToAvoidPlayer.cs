/*
 * Sends the parent FarmNPC to a new random target when the player enters this trigger.
 */
using UnityEngine;

public class FrontTriggerToAvoidPlayer : MonoBehaviour {

	private FarmNPC FarmNPCobj;

	void Start () {
		FarmNPCobj = GetComponentInParent<FarmNPC>();
	}
	

	void OnTriggerEnter(Collider collide) {
		if(collide.CompareTag("Player")) {
			FarmNPCobj.NextPoint();
		}
	}
}
