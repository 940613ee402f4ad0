/*
 * Once the player enters this trigger, turns Parent every frame to face the player, which it gets
 * from the Refrences component on the object tagged Manager.
 */
using UnityEngine;

public class AxemanAttackTrigger : MonoBehaviour {
	[HideInInspector]
	public bool UnderAttack;
	private Refrences refObj;
	public Transform Parent; 
	private Vector3 Look;
	private Quaternion LookAt;

	void Start () 
	{
		refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
	}
	
	void Update () 
	{
		if(UnderAttack) {
			Look = refObj.Player.transform.position - Parent.transform.position;
			LookAt = Quaternion.LookRotation(Look);
			// Zeroing x and z leaves only a turn about the vertical axis.
			LookAt.x = 0;
			LookAt.z = 0;
			Parent.transform.rotation = LookAt;
		
		}
	}
	
	void OnTriggerEnter(Collider collide) {
		if(collide.CompareTag("Player")) {
			UnderAttack = true;
		}
	}
}
