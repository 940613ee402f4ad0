/*
 * On entering its animator state, sets the Death, Run and Attack bool parameters back to false.
 */
using UnityEngine;

public class Death : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.SetBool("Death", false);
        animator.SetBool("Run", false);
        animator.SetBool("Attack", false);

    }
}
