/*
 * Clears the Launching animator flag when the state it is attached to exits, so Ability_Throw's
 * launch can play again.
 */
using UnityEngine;

public class LaunchFinisher : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Launching", false);
    }

}
