/*
 * The parent FarmNPC runs while the player is inside this outer trigger. Entering picks a new
 * target and sets Run and RunAway true; leaving sets both false.
 */
using UnityEngine;

public class FarmOuterTrigger : MonoBehaviour {

	private FarmNPC FarmNPCobj;

	void Start () {
		FarmNPCobj = GetComponentInParent<FarmNPC>();
	}
	void Update () {
	
	}

	void OnTriggerEnter(Collider collide) {
		if(collide.CompareTag("Player")) {
			FarmNPCobj.NextPoint();
			FarmNPCobj.anim.SetBool("Run",true);
			FarmNPCobj.rig.AI.WorkingMemory.SetItem<bool>("RunAway",true);
		}
	}
	void OnTriggerExit(Collider collide) {
		if(collide.CompareTag("Player")) {
			FarmNPCobj.anim.SetBool("Run",false);
			FarmNPCobj.rig.AI.WorkingMemory.SetItem<bool>("RunAway",false);
		}
	}
}
