/*
 * While Fire is set, turns this soldier every frame to face the player, which it finds through the
 * manager's Refrences component. Only the part of the rotation about the vertical axis is kept.
 */
using UnityEngine;

public class SoldierAI : MonoBehaviour {

	[HideInInspector]
	public bool Fire;
	private Refrences RefrencesObj;
	public Animator anim;
	private Vector3 Look;
	private Quaternion LookAt;
	void Awake () {
		if(!anim) {
			anim = GetComponent<Animator>();
		}
		RefrencesObj = GameObject.FindWithTag("Manager").GetComponent<Refrences> ();
	}
	
	void Update () {
		if(Fire) {
			Look = RefrencesObj.Player.transform.position - transform.position;
			LookAt = Quaternion.LookRotation(Look);
			LookAt.x = 0;
			LookAt.z = 0;
			transform.rotation = LookAt;
		
		}
	}
}
