using UnityEngine;

public class WalkForNPC : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Entering this state clears Run so the controller does not jump straight back into
		// running.
		animator.SetBool ("Run", false);
	}
}
