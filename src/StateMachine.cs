/// <summary>
/// Runs one State at a time for an owning BaseSprite. SMUpdate forwards each tick to the current
/// state's Execute. ChangeState calls Exit on the old state and Enter on the new one, and remembers
/// the old state for RevertToPreviousState. IsPause sends Pause or Play to the current state only
/// when the flag actually changes. The current state starts null and ChangeState calls Exit on it
/// without a check, so CurrentState must be set before the first ChangeState.
/// </summary>
public class StateMachine
{
    private BaseSprite m_pOwner;

    private State m_pCurrentState;
    private State m_pPreviousState;

    private bool isPause = false;

    public StateMachine(BaseSprite owner)
    {
        m_pOwner = owner;
        
        m_pCurrentState = null;
        m_pPreviousState = null;
    }

    public State CurrentState
    {
        get
        {
            return m_pCurrentState;
        }
        // Calls Enter on the new state but neither calls Exit on the old state nor updates the
        // previous state; the value must be non-null.
        set
        {
            m_pCurrentState = value;
            m_pCurrentState.Enter(m_pOwner);
        }
    }

    public bool IsPause
    {
        get
        {
            return isPause;
        }
        set
        {
            // Setting the same value again does nothing, so Pause or Play is never sent twice in a
            // row.
            if (isPause != value)
            {
                isPause = value;
                if (m_pCurrentState != null)
                {
                    if (isPause)
                    {
                        m_pCurrentState.Pause(m_pOwner);
                    }
                    else
                    {
                        m_pCurrentState.Play(m_pOwner);
                    }
                }
            }
        }
    }

    public State PreviousState()
    {
        return m_pPreviousState;
    }

    public void SMUpdate(float ElapsedSeconds)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Execute(m_pOwner, ElapsedSeconds);
        }
    }

    public void ChangeState(State pNewState)
    {
        // A null state is logged and the current state stays as it was.
        if (pNewState == null)
        {
          
            GameDebug.LogError("bu cun zai de zhuang tai");
            return;
        }
        m_pCurrentState.Exit(m_pOwner);

        m_pPreviousState = m_pCurrentState;

        m_pCurrentState = pNewState;
        m_pCurrentState.Enter(m_pOwner);
    }

    /// <summary>
    /// Before any ChangeState the previous state is null, so this only logs. After a change from A
    /// to B it returns to A and stores B as previous, so repeated calls swap between A and B.
    /// </summary>
    public void RevertToPreviousState()
    {
        ChangeState(m_pPreviousState);
    }
}
