using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 流程
/// </summary>
public class Process : IProcess
{
    /// <summary>
    /// nodes is the pending queue; allNodes keeps every added action for Stop, Pause and Clear;
    /// afterNodes records the ones already started.
    /// </summary>
    private List<IAction> nodes = new List<IAction>();

    private List<IAction> afterNodes = new List<IAction>();

    private List<IAction> allNodes = new List<IAction>();

    private int actionCount = 0;

    private int actionUpdateCompleteCount = 0;

    /// <summary>
    /// 流程完成
    /// </summary>
    public event ProcessCompletedHandler ProcessCompleted;

    public event ProcessUpateCompletedHandler ProcessUpateComplete;

	/// <summary>
    /// Start operation
    /// 开始操作
    /// </summary>
    public void Start()
    {
        // With an empty queue the process completes at once, without running anything.
        if (this.nodes.Count <= 0)
        {
            // Completed, the process no item has in is operation can be deemed to have ended
            // 完成,没有项在是操作流程可以认为已经结束
            this.CompleteProcess();
        }
        else
        {
            // Operation all items to run asynchronously
            // 操作所有项目异步运行
            this.RunAllAsyncNodes();
        }
    }

    /// <summary>
    /// Stop operation
    /// 停止操作
    /// </summary>
    public void Stop()
    {
        // Stop clears allNodes but leaves nodes, so Peek and Count still report pending actions.
        for (int i = 0; i < this.allNodes.Count; i++)
        {
            if (allNodes[i].State != EnumActionState.Stoped)
            {
                allNodes[i].Stop();
            }
        }
        this.allNodes.Clear();
    }

    /// <summary>
    /// Add items to the process
    /// 增加流程中的项目
    /// </summary>
    /// <param name="values">项 In</param>
    public void Add(params IAction[] values)
    {
        foreach (var value in values)
        {
            this.Add(value);
        }
    }

    /// <summary>
    /// Only waiting actions get a state listener, since only their completion advances the queue.
    /// Null nodes are ignored and not counted.
    /// </summary>
    public void Add(IAction node)
    {
        if (node == null)
        {
            return;
        }

        this.nodes.Add(node);

        this.allNodes.Add(node);

        ++actionCount;

        if (node.WaitingToCompleted)
        {
            node.ActionStateChanged += this.HandleNodeActionStateChanged;
        }

        node.ActionUpdateCompleted += this.HandleActionUpdateCompleted;
    }

    /// <summary>
    /// ProcessUpateComplete fires once every added action, waiting or not, has reported an update
    /// completion.
    /// </summary>
    void HandleActionUpdateCompleted(IAction sender)
    {
        sender.ActionUpdateCompleted -= this.HandleActionUpdateCompleted;

        ++actionUpdateCompleteCount;
        if (actionCount == actionUpdateCompleteCount)
        {
            if (null != this.ProcessUpateComplete)
            {
                this.ProcessUpateComplete(this);
            }
        }
    }

    /// <summary>
    /// The finished waiting action is still at index 0, so it is removed before the run resumes.
    /// Double Completed events are harmless because the handler detaches on the first one.
    /// </summary>
    void HandleNodeActionStateChanged(IAction sender, EnumActionState state)
    {
        if (state == EnumActionState.Completed)
        {
            sender.ActionStateChanged -= this.HandleNodeActionStateChanged;

            // If it was the last node, the process completes.
            if (this.nodes.Count <= 1)
            {
                // Done notification procedures have been completed
                // 完成通知流程已经完成
                this.CompleteProcess();
            }
            else
            {
                this.nodes.RemoveAt(0);
                this.RunAllAsyncNodes();
            }
        }
    }

    public void Insert(IAction node, int index)
    {
    }

    public bool Remove(IAction node)
    {
        if (!this.nodes.Remove(node))
        {
            return false;
        }
        this.allNodes.Remove(node);
        --actionCount;
        node.ActionStateChanged -= this.HandleNodeActionStateChanged;
        node.ActionUpdateCompleted -= this.HandleActionUpdateCompleted;
        return true;
    }

    /// <summary>
    /// A negative index fails the bounds check and makes the list indexer throw.
    /// </summary>
    public bool RemoveAt(int index)
    {
        if (this.nodes.Count > index)
        {
            this.Remove(this.nodes[index]);
        }
        else
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Empty
    /// 清空
    /// </summary>
    public void Clear(bool sendMessage)
    {
        // Cancels every action not already canceled and detaches the wait handler, so a canceled
        // action cannot advance the queue. Actions with CanCancel false are skipped by Cancel but
        // still detached. The counters restart, so the process can be reused with new actions.
        for (int i = 0; i < this.allNodes.Count; i++)
        {
            allNodes[i].ActionUpdateCompleted -= this.HandleActionUpdateCompleted;
            if (allNodes[i].State != EnumActionState.Canceled)
            {
                allNodes[i].Cancel();

                if (allNodes[i].WaitingToCompleted)
                {
                    allNodes[i].ActionStateChanged -= this.HandleNodeActionStateChanged;
                }
            }
        }

        this.nodes.Clear();
        this.afterNodes.Clear();
        this.allNodes.Clear();
        actionCount = 0;
        actionUpdateCompleteCount = 0;
    }

    /// <summary>
    /// Suspend
    /// 暂停
    /// </summary>
    public void Pause()
    {
        for (int i = 0; i < this.allNodes.Count; i++)
        {
            if (!allNodes[i].IsPause)
            {
                allNodes[i].IsPause = true;
                allNodes[i].Pause();
            }
        }
    }

    /// <summary>
    /// Continue
    /// 继续
    /// </summary>
    public void Play()
    {
        for (int i = 0; i < this.allNodes.Count; i++)
        {
            if (allNodes[i].IsPause)
            {
                allNodes[i].IsPause = false;
                allNodes[i].Play();
            }
        }
    }

    /// <summary>
    /// To view the front of the process of the first item
    /// 查看流程的最前面的项
    /// </summary>
    public IAction Peek()
    {
        return this.nodes.Count > 0 ? this.nodes[0] : null;
    }

    /// <summary>
    /// Number of items
    /// 项的数量
    /// </summary>
    public int Count()
    {
        return this.nodes.Count;
    }

    /// <summary>
    /// The second argument is always false from this class.
    /// </summary>
    private void CompleteProcess()
    {
        if (null != ProcessCompleted)
        {
            this.ProcessCompleted(this, false);
        }
    }

    /// <summary>
    /// Operation items asynchronously
    /// 异步运行项
    /// </summary>
    private void RunAllAsyncNodes()
    {
        // Runs non-waiting actions back to back, removing each before it executes. It stops at the
        // first waiting action and executes it while leaving it at the head, so its Completed
        // event drives HandleNodeActionStateChanged. For example, queue A, B(wait), C runs A, then
        // starts B, and runs C only after B completes.
        IAction node = this.nodes[0];
        this.afterNodes.Add(node);

        // Run until these items before no asynchronous operations or no items in the process
        // 运行这些项  直到之前的项没有异步运行或者 流程里面没有项了
        while (!node.WaitingToCompleted)
        {
            this.nodes.RemoveAt(0);
            node.Execute();

            if (this.nodes.Count == 0)
            {
                node = null;
                break;
            }

            node = this.nodes[0];
            this.afterNodes.Add(node);
        }

        // node is null only when the queue drained with no waiting action, so the process
        // completes here.
        if (null == node)
        {
            this.CompleteProcess();
        }
        else
        {
            node.Execute();
        }
    }

    public IAction GetNodeAtIndex(int index)
    {
        if (index < 0 || index >= this.nodes.Count)
        {
            return null;
        }
        return this.nodes[index];
    }
}
