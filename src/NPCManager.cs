/*
 * At startup, activates each NPC collider within a fixed radius of the player and starts its
 * animator unless it is a tropical fish group.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour {

	private const float detectionSphereRadius = 150.0f;
	private const string tropicalFishGroup = "TropicalFishGroup";


	void Start () {
		
		GameObject player = GameObject.FindWithTag("Player");
		Collider[] npcsFound = Physics.OverlapSphere(player.transform.position, detectionSphereRadius);
		
		for(int i = 0; i < npcsFound.Length; i ++) {
			
			if(npcsFound[i].GetComponent<NPC>()) {
				
				npcsFound[i].GetComponent<NPC>().setActiveStatus(true);
				
				// Substring match: any name containing the group text skips the animator.
				if(!npcsFound[i].name.Contains(tropicalFishGroup)) {					
					npcsFound[i].GetComponent<NPC>().getNPCAnimation().turnOnAnimator();					
				}
			}
		}
	}


}
