using UnityEngine;
using System.Collections;

/// <summary>
/// This class holds the current player's controls and actions (movement, jump, attacks, animations).
/// </summary>

public class PlayerController : Player {

	//variables for the animations and attacks
	private float speed;
	/// <summary>
	/// Negative, so this is a backward step size; speed above is the forward one.
	/// </summary>
	private float backSpeed;
	private float rotateSpeed;
	private bool isBusy;


	public bool isAttack;
	private bool isJump;
	private bool isRun;
	private float regenerateEnergyDelay;
	private float regenerateTimeStamp;
	private float cameraSwitchDelay;
	private float cameraSwitchTimeStamp;
	private bool hasTakenTimeStamp;
	private bool hasCameraSwitched;


	public GameObject jaw;

	/// <summary>
	/// gets or sets whether the player is running.
	/// </summary>
	public bool IsRun{
		get{ 
			return this.isRun;
		}
		set{ 
			this.isRun = value;
		}
	}
	/// <summary>
	/// Start is called once when the object added to game.
	/// initializes animation variables, time variables, allocates space for needed objects.
	/// </summary>
	void Start () {
		
		speed = 0.1f;
		backSpeed = -0.0125f;
		rotateSpeed = 0.6f;
		regenerateEnergyDelay = 1.0f;
		regenerateTimeStamp = Time.time;
		cameraSwitchDelay = 15.0f;
		cameraSwitchTimeStamp = Time.time;
		InitializeJoystick ();
		InitializeComponents ();
		isBusy = false;
		isAttack = false;
		isJump = false;
		hasTakenTimeStamp = false;
		hasCameraSwitched = false;
		eventHandler = GameObject.FindGameObjectWithTag ("Hud").GetComponent<EventHandler>();
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
		// isBusy is set only by Jump, so movement input is ignored mid-jump but still works during
		// a melee attack.
		if (!isBusy) {
			NavigatePlayer ();
		}
	}
	/// <summary>
	/// LateUpdate is called every frame, if the Behaviour is enabled.
	/// </summary>
	void LateUpdate(){
		// Only the timestamp advances each second; nothing else is regenerated here.
		if (Time.time > regenerateEnergyDelay + regenerateTimeStamp) {
			regenerateTimeStamp=Time.time;

		}
	}

	/// <summary>
	/// toggles jump by moving the collider of player and 
	/// allocates time to wait and switch buttons for player to jump.
	/// </summary>
	public IEnumerator Jump(){
		// Both timers are equal, so gravity returns on the same delay that ends the jump.
		float jumpTime = 1.1f;
		float noGravityTime = 1.1f;
		playerRigidbody.useGravity = false;
		isBusy = true;
		isJump = true;

		BoxCollider collider = GetComponent<BoxCollider> ();
		// Invoke runs on scaled time; after a melee hit sets timeScale to 0.3, 1.1 s takes about
		// 3.7 s real.
		Invoke ("SetFree", jumpTime);		//run function after jumpTime
		Invoke ("TurnOnGravity", noGravityTime);	//run function after noGravityTime

		//find how the character collider will move over frames
		float colliderTranslateSpeed = 4f;
		float originalColliderY = collider.center.y;
		float colliderYOffset = originalColliderY;
		float targetColliderY = 2.1f;
		bool upDirection = true;

		//move collider box from orginal position up then let it come back to its original position
		while (isJump) {
			if (upDirection) {
				if (colliderYOffset < targetColliderY) {
					collider.center = new Vector3 (collider.center.x, colliderYOffset, collider.center.z);
					// At 4 units per second, a center starting at 0.5 reaches 2.1 in about 0.4 s,
					// then falls back at the same rate.
					colliderYOffset += Time.deltaTime * colliderTranslateSpeed;
			
				} else {
					upDirection = false;	
				}
			} else {
				if (colliderYOffset > originalColliderY) {
					collider.center = new Vector3(collider.center.x, colliderYOffset, collider.center.z);
					colliderYOffset -= Time.deltaTime * colliderTranslateSpeed;
				}
			}
			yield return new WaitForFixedUpdate();
		}
			
		// Restores the exact starting height, because the step-wise descent stops at or just below
		// it.
		collider.center = new Vector3(collider.center.x, originalColliderY, collider.center.z);
	}

	/// <summary>
	/// Turns on gravity.
	/// </summary>
	void TurnOnGravity(){
		playerRigidbody.useGravity = true;
	}

	/// <summary>
	/// Sets IsBusy to false so that player can start to do another animation.
	/// </summary>
	void SetFree(){
		// Shared by jump and attack timers, so whichever fires first clears all three flags.
		isBusy = false;
		isJump = false;
		isAttack = false;
	}

	/// <summary>
	/// resets the camera position.
	/// </summary>
	void MoveBackCamera(){
		GameObject.FindWithTag ("Manager").GetComponent<CameraPositionController> ().ResetCamera ();

	}

	/// <summary>
	/// this function is called from button attack.
	/// chooses attack type, attack range and deactivates player to do another attack.
	/// </summary>
	public void MeleeAttack(){
		float attackTime = 0;

		// The integer overload excludes the max, so this yields only 0 or 1. Values 2 and 3 come
		// only from the tag checks below.
		int rand = Random.Range (0,2);

		float attackRange = 6f;

		Vector3 attackPos = playerTransform.position + playerTransform.forward * 1f;
		Collider[] hitColliders = Physics.OverlapSphere (attackPos, attackRange);

		bool runningManAttack = false;
		for (int i = 0; i < hitColliders.Length; i ++) {
			// Any AxeMan, FisherMan or Hunter in range forces attack 2, even if a RunningHuman
			// also set 3.
			if(hitColliders[i].CompareTag("AxeMan")||hitColliders[i].CompareTag("FisherMan")||hitColliders[i].CompareTag("Hunter")){
				runningManAttack = true;

			} else if(hitColliders[i].CompareTag("RunningHuman")){
				rand = 3;
			} else if(hitColliders[i].CompareTag("Wolf")||hitColliders[i].CompareTag("Bear")||hitColliders[i].CompareTag("Loin")||hitColliders[i].CompareTag("Crocodile")){
				// Assumes every collider with these tags has an EnemyHealthController. With
				// several animals in range, the last one checked sets the time scale.
				if(hitColliders[i].GetComponent<EnemyHealthController>().getCurrentHealth()<=1){
					
					// The time scale is changed before the isAttack check below, so it applies
					// even when no new attack starts.
					Time.timeScale=0.3f;


				}else{
					Time.timeScale=Random.Range(0.6f,1f);
				}
		
			}

		}

		if (runningManAttack) {
			
			rand = 2;
			attackTime = 4.9f;

		}
		else{


			if(rand==0){

				attackTime = 1.2f;

			}else if(rand==1){
				attackTime = 0.7f;
			}else if(rand==3){
				attackTime = 2.8f;
			}
		}
		// attackTime is computed on every call but only scheduled when no attack is in progress.
		if (!isAttack) {
			

			isAttack = true;
			Attack(rand);

			// Scaled time again: at timeScale 0.3, the 1.2 s attack unlocks after 4 s real.
			Invoke ("SetFree", attackTime);
		}
		
	}
	/// <summary>
	/// sets idle animation by calling method in PlayerAnimation(PlayerAnimationController) "playerAnimation".
	/// </summary>
	public void idle(){
		
		playerAnimation.IdleAnimation ();

	}
	/// <summary>
	/// sets run animation by calling method in PlayerAnimation(PlayerAnimationController) "playerAnimation".
	/// </summary>
	public void run(){
		
		playerAnimation.RunAnimation ();

	}
	/// <summary>
	/// sets swim animation by calling method in PlayerAnimation(PlayerAnimationController) "playerAnimation".
	/// </summary>
	public void swim(){
		
		playerAnimation.SwimAnimation ();

	}
	/// <summary>
	/// sets walk animation by calling method in PlayerAnimation(PlayerAnimationController) "playerAnimation".
	/// </summary>
	public void walk(){
		
		playerAnimation.WalkAnimation ();

	}
	/// <summary>
	/// send state to game managers to play sound.
	/// </summary>
	public void playAttackSound(){
		
		GameManager.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);
	}

	/// <summary>
	/// this function is called to show the hit effect on enemies in range and reduce their health.
	/// </summary>
	public void reduceHealth(){
		float attackRange=3f;
		// Range depends on the playing animation: Coil 4, RunHumanAttack 8, any other 1.5. The
		// initial 3 is always overwritten.
		if (playerAnimation.CurrentAnimationEquals ("Coil")) {
			attackRange = 4f;
		} 
		else if (playerAnimation.CurrentAnimationEquals ("RunHumanAttack")) {

			attackRange=8f;
		}
		else{
			attackRange = 1.5f;
		}

		// The sphere is centred one unit ahead of the player, so it reaches slightly farther
		// forward than behind.
		Vector3 attackPos = playerTransform.position + playerTransform.forward * 1f;
		Collider[] hitColliders = Physics.OverlapSphere (attackPos, attackRange);


		//loop through all colliders in the effected area
		for (int i = 0; i < hitColliders.Length; i ++) {
			
			//hit running men, some ai stated people or prey animals
			if(hitColliders[i].CompareTag("AxeMan") ||
				hitColliders[i].CompareTag("RunningHuman") || 
				hitColliders[i].CompareTag("FisherMan") || 
				hitColliders[i].CompareTag("Hunter")|| 
				hitColliders[i].CompareTag("Deer") || 
				hitColliders[i].CompareTag("Cow") || 
				hitColliders[i].CompareTag("Buffalo") || 
				hitColliders[i].CompareTag("Goat")){
				Instantiate(Resources.Load("Effects/ClawEffect"), 
					hitColliders[i].gameObject.transform.position, 
					Quaternion.identity);
				hitColliders[i].GetComponent<EnemyHealthController>().getHit(1);
			}
			
			//hit animals apply face rotation 
			if(hitColliders[i].CompareTag("Wolf")||
				hitColliders[i].CompareTag("Bear")||
				hitColliders[i].CompareTag("Loin")||
				hitColliders[i].CompareTag("Crocodile")){

				Instantiate(Resources.Load("Effects/ClawEffect"), 
					hitColliders[i].gameObject.transform.position, 
					Quaternion.identity);

				// The 100 degree turn happens only while isEmptyBodyRotated is false, so later
				// hits do not turn it again.
				if (isEmptyBodyRotated == false) {
					emptybody.Rotate(Vector3.up * 100f);
					isEmptyBodyRotated=true;
				}
				hitColliders[i].GetComponent<EnemyHealthController>().getHit(1);
			}
		}
	}
	
	/// <summary>
	/// shows the blood effect on nearby people.
	/// </summary>
	public void ShowBlood()
	{
		float attackRange=10f;
		// Centred on the player itself, unlike the attack checks that offset one unit forward.
		Vector3 attackPos = playerTransform.position ;
		Collider[] hitColliders = Physics.OverlapSphere (attackPos, attackRange);
		//loop through all colliders in the effected area
		for (int i = 0; i < hitColliders.Length; i ++) {
			//hit running men,some ai stated people 
			if(hitColliders[i].CompareTag("AxeMan") ||
				hitColliders[i].CompareTag("RunningHuman") || 
				hitColliders[i].CompareTag("FisherMan") || 
				hitColliders[i].CompareTag("Hunter")){
				hitColliders[i].GetComponent<EnemyHealthController>().ShowBloodCloud();
			}
		}
		
	}

	/// <summary>
	/// deattach the detect "running man" if there are available ones 
	/// and its scripts.
	///
	/// </summary>
	public void DeattachRunnigManAndAddForce()
	{

		float attackRange = 10.0f;
		Vector3 attackPos = playerTransform.position ;
		Collider[] hitColliders = Physics.OverlapSphere (attackPos, attackRange);
		for(int i = 0; i < hitColliders.Length; i ++) {
			//hit running men only	
			if(hitColliders[i].CompareTag("RunningHuman")){
				hitColliders[i].GetComponent<EnemyHealthController>().DeattachRunnigManAndAddForce();
				// Stops at the first RunningHuman in overlap order, so at most one is detached per
				// call.
				break; 
			}
		}
	}

}
