using UnityEngine;
using UnityEngine.Experimental.Director;

public class AnimatorDance : AnimatorBaseState
{
    /// <summary>
    /// This overload differs from the base signature. ActionID is cleared on exit instead of on
    /// entry.
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("ActionID", 0);
    }
}
