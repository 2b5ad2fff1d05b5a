/*
 * Serves as the base for queued actions: a subclass overrides OnExecute and the update hooks, then
 * reports back through Finish or UpdateComplete. Execute sets Start and runs OnExecute. Finish
 * sets Completed, and Cancel sets Canceled when CanCancel allows. Listeners such as Process learn
 * of these changes through ActionStateChanged. Stop only records Stoped and runs OnStop, raising
 * no event, while Play and Pause just forward to their hooks and leave IsPause to the caller.
 */
using System;


/// <summary>
/// 行为类
/// </summary>
public abstract class Action : IAction, IUpdate, ICommand
{
    private EnumActionState state;

    /// <summary>
    /// When true, Process waits for this action's Completed state before running the next action;
    /// Process reads it only in Add, so set it before adding.
    /// </summary>
    private bool waitingForCompleted = false;
    private bool isPause = false;
    private bool canCancel = true;

    public event ActionHandler ActionStateChanged;

    public event ActionUpdateCompletedHandler ActionUpdateCompleted;

    protected Action()
    {
    }

    

    #region GeneralMethod

    /// <summary>
    /// Writes the field directly instead of going through State, so the only event raised is the
    /// one from DoFinish, carrying Canceled; with CanCancel false nothing happens.
    /// </summary>
    public void Cancel()
    {
        if (this.CanCancel)
        {
            this.state = EnumActionState.Canceled;
            this.OnCancel();
            this.DoFinish();
        }
    }

    public void Play()
    {
        this.OnPlay();
    }

    public void Pause()
    {
        this.OnPause();
    }

    public void Stop()
    {
        this.state = EnumActionState.Stoped;
        this.OnStop();
    }

	/// <summary>
	/// Notifies listeners with whatever state is current, even if it has not just changed.
	/// </summary>
	void DoFinish()
    {
        if (null != ActionStateChanged)
        {
            this.ActionStateChanged(this, this.state);
        }
    }

    protected virtual void OnCancel()
    {
    }

    protected virtual void OnPlay()
    {
    }

    protected virtual void OnPause()
    {
    }

    protected virtual void OnStop()
    {
    }

    #endregion

    #region Properties

    public bool WaitingToCompleted
    {
        get { return waitingForCompleted; }
        set { waitingForCompleted = value; }
    }

    public bool IsPause
    {
        get { return isPause; }
        set { isPause = value; }
    }

    public bool CanCancel
    {
        get { return this.canCancel; }
        set { this.canCancel = value; }
    }

    public EnumActionState State
    {
        get
        {
            return state;
        }
        private set
        {
            // Setting the same state again raises no event, so calling Execute on an action
            // already in Start stays silent.
            if (this.state == value)
            {
                return;
            }
            this.state = value;

            if (null != this.ActionStateChanged)
            {
                this.ActionStateChanged(this, value);
            }
        }
    }

    /// <summary>
    /// Defaults to First; subclasses override it to choose another update order.
    /// </summary>
    public virtual EnumUpdateOrder Order
    {
        get { return EnumUpdateOrder.First; }
    }

    #endregion

	/// <summary>
	/// The state becomes Start before OnExecute runs, so a synchronous action that calls Finish
	/// inside OnExecute raises Start, then Completed, and ends Completed.
	/// </summary>
	public void Execute()
    {
        this.State = EnumActionState.Start;
        this.OnExecute();
    }

    protected virtual void OnExecute()
    {
    }

    public virtual void OnUpdate(float ElapsedSeconds)
    {
    }

    public virtual void OnFixedUpdate(float ElapsedSeconds)
    {
    }

    public virtual void OnLateUpdate(float ElapsedSeconds)
    {
    }

    /// <summary>
    /// State raises the change event when the state moves to Completed, and DoFinish then notifies
    /// listeners with Completed again.
    /// </summary>
    protected void Finish()
    {
        this.State = EnumActionState.Completed;

        this.DoFinish();
    }

    /// <summary>
    /// With isStopUpdate true, it also asks Game.Instance to remove this action from per-frame
    /// updates, after the listeners have run.
    /// </summary>
    protected void UpdateComplete(bool isStopUpdate)
    {
        if (null != this.ActionUpdateCompleted)
        {
            this.ActionUpdateCompleted(this);
        }

        if (isStopUpdate)
        {
            Game.Instance.UnRegisterUpdateObject(this);
        }
    }
}
