/*
 * Sends the parent HumansNPC to a new random target when the player enters this trigger.
 */
using UnityEngine;

public class HumansFrontTriggerToAvoidPlayer : MonoBehaviour {

	private HumansNPC HumansNPCobj;

	void Start () {
		HumansNPCobj = GetComponentInParent<HumansNPC>();
	}
	
	void OnTriggerEnter(Collider collide) {
		if(collide.CompareTag("Player")) {
			HumansNPCobj.NextPoint();
		}
	}
}
