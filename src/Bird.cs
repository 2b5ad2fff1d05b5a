/*
 * On each timed action, moves the bird at speed 5 toward a random path point while playing Run,
 * then on arrival takes that point's rotation and plays Idle.
 */
using UnityEngine;

public class Bird : AnimalBase
{
    private Transform point;//动物移动位置

    protected override void OnAction()
    {
        point = path.GetPoint();
        iTween.MoveTo(gameObject, iTween.Hash("position", point.position, "speed", 5f, "easetype", iTween.EaseType.linear, "oncomplete", (iTween.CompleteMethod)ActionEnd));
        // LookAt turns the bird at once, while iTween moves it over time.
        transform.LookAt(point);
        animator.SetTrigger("Run");
    }

    private void ActionEnd()
    {
        transform.rotation = point.rotation;
        animator.SetTrigger("Idle");
    }
}
