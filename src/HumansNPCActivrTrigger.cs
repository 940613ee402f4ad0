/*
 * The parent HumansNPC flees while the player is inside this trigger. On entry it picks a new
 * target and sets Run and RunAway true; on exit it clears both.
 */
using UnityEngine;

public class HumansNPCActivrTrigger : MonoBehaviour {

	private HumansNPC HumansNPCobj;
	bool check;
	void Start () {
		HumansNPCobj = GetComponentInParent<HumansNPC>();
	}
	void Update () {
	
	}

	void OnTriggerEnter(Collider collide) {
		if(collide.CompareTag("Player")) {
			HumansNPCobj.NextPoint();
			HumansNPCobj.anim.SetBool("Run",true);
			HumansNPCobj.rig.AI.WorkingMemory.SetItem<bool>("RunAway",true);

		}
	}
	void OnTriggerExit(Collider collide) {
		if(collide.CompareTag("Player")) {
			HumansNPCobj.anim.SetBool("Run",false);
			HumansNPCobj.rig.AI.WorkingMemory.SetItem<bool>("RunAway",false);
		}
	}
}
