using UnityEngine;
using UnityEngine.Experimental.Director;

public class AnimatorDance : AnimatorBaseState
{
    /// <summary>
    /// Overrides the base entry so ActionID is cleared on exit instead of on entry.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("ActionID", 0);
    }
}
