/*
 * Moves the rabbit toward a random path point on each timed action, playing Run, then takes the
 * point's rotation and plays Idle on arrival.
 */
using UnityEngine;

public class Rabbit : AnimalBase
{
    private Transform point;//动物移动位置

    public float speed = 3.4f;

    protected override void OnAction()
    {
        point = path.GetPoint();
        // With "speed" iTween derives the duration from distance: 6.8 units at the default 3.4
        // takes 2 seconds.
        iTween.MoveTo(gameObject, iTween.Hash("position", point.position, "speed", speed, "easetype", iTween.EaseType.linear, "oncomplete", (iTween.CompleteMethod)ActionEnd));
        transform.LookAt(point);
        animator.SetTrigger("Run");
    }

    private void ActionEnd()
    {
        transform.rotation = point.rotation;
        animator.SetTrigger("Idle");
    }
}
