using UnityEngine;

/// <summary>
/// IDLE STATE SCRIPT: This state machine behaviour is attached to the idle state of an animator
/// and clears the action flags when that state is entered.
/// </summary>
public class Idle : StateMachineBehaviour {

	/// <summary>
	/// Called when this state is entered during runtime at the start of the state.
	/// resets the hit and attack parameters of the animator.
	/// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	
		// Strings must match the animator's parameter names exactly. Clearing them here stops an
		// attack or hit from retriggering when the state machine leaves idle again.
		animator.SetBool ("GetHit", false);
		animator.SetBool ("BiteLow", false);
		animator.SetBool ("BiteHigh", false);
		animator.SetBool ("Coil", false);
		animator.SetBool ("RunHumanAttack", false);
	}
}
