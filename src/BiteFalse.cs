using UnityEngine;

public class BiteFalse : StateMachineBehaviour {

	// OnStateEnter is called before OnStateEnter is called on any state inside this state machine
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Both bite flags are reset on entry, so neither bite repeats until one is set again.
        animator.SetBool("BiteHigh", false);
        animator.SetBool("BiteLow", false); 
	}

}
