/*
 * On a click in daytime, when the object's Animator layer 0 is in "luoli_Stand", sets "ActionID"
 * to one of the listed ids chosen at random.
 */
using UnityEngine;

public class ClickMainSceneRole : MonoBehaviour {

    private int[] actionIDs = new[]{
        1004,1002,1005,1001
    };

    private void OnMouseUp()
    {
        if (SceneLogicManager.Instance.CurrentScene.sceneRender.loginSceneGroup.sceneEffect.IsNight())
        {
            return;
        }
        var animator = GetComponent<Animator>();
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("luoli_Stand"))
        {
            // The integer Random.Range excludes its upper bound, so the index is 0 to 3.
            animator.SetInteger("ActionID", actionIDs[Random.Range(0,actionIDs.Length)]);
        }
    }
}
