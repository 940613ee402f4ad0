/*
 * Outer chase trigger of a WildNPC. A player entering on land sets Run and MoveTowardsPlayer so
 * the animal chases. Leaving clears the move flag and sets Idle, whether or not the player is on
 * water.
 */
using UnityEngine;

public class WildOuterTrigger : MonoBehaviour {

    WildNPC WildObj;

	// Use this for initialization
	void Awake () 
    {
        WildObj = GetComponentInParent<WildNPC>();
	}
	
	void OnTriggerEnter(Collider collide)
    {
		if (collide.CompareTag("Player") && !WildObj.obj.Player.GetComponent<PlayerIsOnLandOrWater> ().OnWater)
        {
			WildObj.anim.SetBool("Idle",false);   
			WildObj.anim.SetBool("Run",true);   
            WildObj.rig.AI.WorkingMemory.SetItem<bool>("MoveTowardsPlayer", true); 
        }

    }  

	void OnTriggerExit(Collider collide)
	{
		if (collide.CompareTag("Player"))
		{
			WildObj.rig.AI.WorkingMemory.SetItem<bool>("MoveTowardsPlayer", false);   
			WildObj.anim.SetBool("Idle",true);   
		}

	}
}
