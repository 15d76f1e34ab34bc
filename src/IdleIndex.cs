/*
 * On each entry into its state, sets the Animator integer IdleIndex to 0 or 1 at random, because
 * the int Random.Range excludes its upper bound.
 */
using UnityEngine;

public class IdleIndex : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("IdleIndex", Random.Range(0, 2));
    }
}
