/*
 * Runs a repeating timer for an animal: after Start it schedules an action 10 to 20 seconds away,
 * and each action schedules the next, so subclasses only fill in OnAction.
 */
using UnityEngine;

public class AnimalBase : MonoBehaviour
{
    //动物移动路径
    public AnimalMovePath path;

    protected Animator animator;

    protected float randomTime;

    void Start()
    {
        animator = GetComponent<Animator>();
        OnStart();
        RandomTime();
    }

    protected virtual void OnStart()
    {
    }

    //随机下一次行动的时间
    private void RandomTime()
    {
        randomTime = UnityEngine.Random.Range(10f, 20f);
        // Invoke finds DoAction by its name string, so renaming that method would stop the loop
        // without a compile error.
        Invoke("DoAction", randomTime);
    }

    //执行动物行动的方法
    private void DoAction()
    {
        OnAction();
        RandomTime();
    }

    //行动
    protected virtual void OnAction()
    {
    }
}
