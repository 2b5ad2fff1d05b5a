/*
 * Clears "ActionID" through the owning sprite on exit. On entry it runs the base reset and caches
 * the owner of the object's BaseRenderComponent. On exit it calls sprite.SetAnimatorInt when a
 * sprite is known and otherwise sets the parameter on the Animator directly.
 */
using UnityEngine;

public class AnimatorInteractState : AnimatorBaseState
{
    private BaseSprite sprite;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
        var baseRenderComponent = animator.gameObject.GetComponent<BaseRenderComponent>();
        if (baseRenderComponent != null)
        {
            sprite = baseRenderComponent.owner;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (sprite != null)
        {
            sprite.SetAnimatorInt("ActionID", 0);
        }
        else
        {
            animator.SetInteger("ActionID", 0);
        }
    }
}
