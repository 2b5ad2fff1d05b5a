/*
 * Base game-world object that wraps a Unity GameObject and, on each OnUpdate, advances a queue of
 * actions, ticks timed effects and updates its state machine. Load must run first, because it
 * seeds the property table and creates the state machine that OnUpdate calls. Actions run in list
 * order: the head is started, updated while in Start, and removed by the completion handler, which
 * also raises SpriteNotify. Adding an effect replaces an existing one of the same type, and immune
 * types are rejected. Release tears everything down and destroys the GameObject, and subclasses
 * hook in through the empty virtual On* methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseSprite : IUpdate, IInteract, ILoad, IDynamicProperty
{
    #region Event
    /// <summary>
    /// The three events use explicit accessors over private delegates so this class can raise them
    /// directly; each delegate is null-checked before it is raised, since it may have no handlers.
    /// </summary>
    private SpritePropertyChangedHandler propertyChanged;
    public event SpritePropertyChangedHandler PropertyChanged
    {
        add { propertyChanged += value; }
        remove { propertyChanged -= value; }
    }

    private SpriteNotifyHandler spriteNotify;
    public event SpriteNotifyHandler SpriteNotify
    {
        add { this.spriteNotify += value; }
        remove { this.spriteNotify -= value; }
    }

    private SpriteStateChangeHandler spriteStateChanged;
    public event SpriteStateChangeHandler SpriteStateChanged
    {
        add { spriteStateChanged += value; }
        remove { spriteStateChanged -= value; }
    }
    #endregion


    #region Fields
    public Renderer Render;
    public int PrototypeID;
    public AnimationControl animationControl;

    public AnimatorControl animatorControl;


    //每个角色免疫的效果类型
    public List<int> immuneEffectTypeList = new List<int>();

    protected GameObject m_pGameObject;

    protected Transform m_pTransform;

    protected string m_strTag;

    protected int m_nLayer;

    /// <summary>
    /// Load writes this field directly, bypassing the State setter, so no SpriteStateChanged is
    /// raised while loading.
    /// </summary>
    protected EnumObjectState state;


    /// <summary>
    /// Set when ExecuteCurrentAction starts the head action; cleared when the queue empties or when
    /// ClearAction cancels it.
    /// </summary>
    protected IAction currentAction;

    /// <summary>
    /// Acts as a first-in, first-out queue: index 0 is the action that runs, and the completion
    /// handler removes it only once it reports Completed.
    /// </summary>
    protected List<SpriteAction> actions;
    public List<SpriteEffect> effects;

    protected List<SpriteDuty> duties;

    public int ID;
    public EnumSpriteType Type;
    public int Index;

    public BaseScene currentScene;
    #endregion

    #region Property
    public GameObject gameObject
    {
        get
        {
            return m_pGameObject;
        }
        set
        {
            // Handlers are detached from the old object's controllers before the object is
            // replaced, so the old controllers stop calling into this sprite.
            if (m_pGameObject != null && animatorControl != null)
            {
                animatorControl.AnimationOnceComplete -= new EventHandler<AnimationEventArgs>(HandleAnimationOnceComplete);
                animatorControl.AnimatorEvent -= new EventHandler<AnimationEventArgs>(HandleAnimatorEvent);
            }
            if (m_pGameObject != null && animationControl != null)
                animationControl.AnimationOnceComplete -= new EventHandler<AnimationEventArgs>(HandleAnimationOnceComplete);

            // The legacy Animation component wins: an Animator is wrapped only when no Animation
            // component is present, and the matching controller component is added to the new
            // object.
            if (value != null)
            {
                if (value.GetComponent<Animation>() != null)
                {
                    animationControl = value.AddComponent<AnimationControl>();
                    animationControl.AnimationOnceComplete += new EventHandler<AnimationEventArgs>(HandleAnimationOnceComplete);
                }
                else if (value.GetComponent<Animator>() != null)
                {
                    animatorControl = value.AddComponent<AnimatorControl>();
                    animatorControl.AnimationOnceComplete += new EventHandler<AnimationEventArgs>(HandleAnimationOnceComplete);
                    animatorControl.AnimatorEvent += new EventHandler<AnimationEventArgs>(HandleAnimatorEvent);
                }
            }

            // The previous GameObject is destroyed once it is replaced; transform, tag and layer
            // are cached from the new object and are left as they were when value is null.
            UnityEngine.Object.Destroy(m_pGameObject);
            m_pGameObject = value;
            if (m_pGameObject != null)
            {
                m_pTransform = m_pGameObject.transform;
                m_strTag = m_pGameObject.tag;
                m_nLayer = m_pGameObject.layer;
            }
        }
    }

    public Transform transform
    {
        get { return m_pTransform; }
    }

    public string tag
    {
        get { return m_strTag; }
    }

    public int layer
    {
        get { return m_nLayer; }
    }

    private void HandleAnimationOnceComplete(object sender, AnimationEventArgs e)
    {
        // The subclass hook runs before external SpriteNotify listeners are told that the
        // animation finished.
        OnAnimationCompletedHandler(e);
        if (spriteNotify != null)
            spriteNotify(this, EnumSpriteNotifyType.AnimationComplate, e);
    }

    protected virtual void OnAnimationCompletedHandler(AnimationEventArgs e)
    {

    }

    private void HandleAnimatorEvent(object sender, AnimationEventArgs e)
    {
        OnAnimatorEventHandler(e);
    }

    protected virtual void OnAnimatorEventHandler(AnimationEventArgs e)
    {

    }

    public EnumObjectState State
    {
        get { return this.state; }
        set
        {
            // Assigning the current value does nothing. Listeners receive (new, old), then
            // OnStateChangedHandler runs while the field still holds the old state; the field is
            // written last.
            if (this.state == value) return;
            if (this.spriteStateChanged != null)
                this.spriteStateChanged(this, value, this.state);
            this.OnStateChangedHandler(value,state);
            this.state = value;
        }
    }

    public List<SpriteDuty> Duties { get { return duties; } }

    //当前场景
    public BaseScene CurrentScene
    {
        get { return currentScene; }
        // The hook is called before the field is overwritten, so it receives both the outgoing and
        // the incoming scene.
        set { OnCurrentSceneChanging(currentScene, value); currentScene = value; }
    }

    private Vector3 position;
    public virtual Vector3 Position
    {
        get { return position; }
        set
        {
            // The transform moves on every set, but PropertyChanged fires only when the value
            // differs, carrying the old and new positions before the field is updated.
            if (this.gameObject != null)
                this.gameObject.transform.position = value;

            if (!value.Equals(position))
                this.DoPropertyChanged((int)EnumSpriteProperties.Position, position, value);
            position = value;
        }
    }

    protected StateMachine m_StateMachine;
    public StateMachine FSM
    {
        get { return m_StateMachine; }
    }

    #endregion

    #region IDynamicProperty

    public virtual object GetValue(string Key)
    {
        // By default no key is supported: GetValue returns null and SetValue returns false for
        // every key until a subclass overrides them.
        return null;
    }

    public virtual bool SetValue(string Key, object Value)
    {
        return false;
    }

    #endregion
    #region 动画
    /// <summary>
    /// 设置角色动画
    /// 如果连一个Idle都没有，则输出警告并返回
    /// </summary>
    /// <param name="showName">Animation动画名字</param>
    public virtual void SetShow(string showName, float speed, WrapMode mode, bool isCross)
    {
        // Only the legacy Animation path plays anything; every clip crossfades over 0.1 seconds.
        // Example: asking for a missing clip plays Idle once at the requested speed and logs a
        // warning naming the missing clip, and mode is ignored in that case; with no Idle either,
        // only a warning is logged.
        if (animationControl != null)//如果是老动画系统
        {
            if (!animationControl.CanPlay(showName))//如果没有应变动画（捶击，受击，死亡）
            {
                if (!animationControl.CanPlay("Idle"))//缺省动画，如果缺省动画都没有，则报错
                {
                    GameDebug.LogWarning(gameObject.name + " Idle");
                    return;
                }
                else//没有应变动画则播缺省动画
                {
                    animationControl.PlayAnimation("Idle", 0.1f, speed, WrapMode.Once, isCross);
                    GameDebug.LogWarning(gameObject.name + " " + showName);
                }
            }
            else//如果有动画则播出
            {
                animationControl.PlayAnimation(showName, 0.1f, speed, mode, isCross);
            }
            return;
        }
        else if (animatorControl != null)//如果是mecanim动画系统
        {

        }


    }

    public void StopShow()
    {
        if (animationControl != null)
        {
            animationControl.StopAnimation();
        }
        else if (animatorControl != null)
        {
        }
    }

    public void SetAnimatorTrigger(string triggerName)
    {
        // These setters forward to the Animator wrapper and do nothing for sprites that use the
        // legacy system.
        if (animatorControl != null)
        {
            animatorControl.SetTrigger(triggerName);
        }
    }
    public void SetAnimatorBool(string triggerName, bool flag)
    {
        if (animatorControl != null)
        {
            animatorControl.SetBool(triggerName, flag);
        }
    }
    public void SetAnimatorFloat(string triggerName, float param)
    {
        if (animatorControl != null)
        {
            animatorControl.SetFloat(triggerName, param);
        }
    }
    public void SetAnimatorInt(string triggerName, int param)
    {
        if (animatorControl != null)
        {
            animatorControl.SetInt(triggerName, param);
        }
    }
    public bool IsPlayAnimator()
    {
       // An ActionID of 0, or no animator at all, is treated as no animator action playing.
       if( animatorControl == null || animatorControl.ActionID == 0)
           return false;
       else
           return true;

    }
    #endregion
    #region Interface
    protected virtual void OnCurrentSceneChanging(BaseScene currentScene, BaseScene newScene)
    {

    }

    /// <summary>
    /// 状态更变事件响应
    /// </summary>
    protected virtual void OnStateChangedHandler(EnumObjectState newState, EnumObjectState oldState)
    {

    }

    public void Load()
    {
        // State goes to Loading and then Ready through the field, so no state event fires. Default
        // Position, Tag and Type entries are seeded, and the state machine is created, before the
        // subclass OnLoad runs.
        this.state = EnumObjectState.Loading;
        AddProperty((int)EnumSpriteProperties.Position, new Vector3());
        AddProperty((int)EnumSpriteProperties.Tag, string.Empty);
        AddProperty((int)EnumSpriteProperties.Type, EnumSpriteType.None);
        this.m_StateMachine = new StateMachine(this);
        this.OnLoad();
        this.state = EnumObjectState.Ready;
    }

    protected virtual void OnLoad()
    {

    }
    #endregion

    #region Properties
    ////属性表
    protected Dictionary<int, PropertyItem> properties;

    public void AddProperty(PropertyItem propertyItem)
    {
        ////属性表中不存在该属性，则添加，并激活（存在则删除后添加）。
        if (properties == null)
            properties = new Dictionary<int, PropertyItem>();
        // Adding an ID that already exists replaces its entry, so each ID maps to one item; the
        // table is created on first use and the item's Owner becomes this sprite.
        if (properties.ContainsKey(propertyItem.ID))
            RemoveProperty(propertyItem.ID);
        properties.Add(propertyItem.ID, propertyItem);
        propertyItem.Owner = this;
    }

    public void AddProperty(int id, object content)
    {
        this.AddProperty(new PropertyItem(id, content));
    }

    //获得属性表
    public PropertyItem GetProperty(int id)
    {

        ////对象属性链表未 初始化  或 属性链表中指定获取的属性不存在，则提示没有存在该属性。
        if (properties == null)
            return null;
        // A missing ID logs an error and returns null; a table that does not exist yet, or was
        // cleared, returns null without logging.
        if (properties.ContainsKey(id))
            return properties[id];
        GameDebug.LogError("sprite property non " + id + "key.");
        return null;
    }

    public PropertyItem GetProperty(EnumSpriteProperties property)
    {
        return this.GetProperty((int)property);
    }

    public void RemoveProperty(int id)
    {

        if (properties != null && properties.ContainsKey(id))
            properties.Remove(id);
    }

    public void ClearProperty()
    {
        // The table is set to null rather than only emptied, so a later AddProperty creates a new
        // one.
        if (properties != null)
        {
            properties.Clear();
            properties = null;
        }
    }

    public void DoPropertyChanged(int id, object oldvalue, object newValue)
    {
        //执行该属性变更时调用的事件处理
        OnPropertyChanged(id, oldvalue, newValue);
        if (this.propertyChanged != null)
            this.propertyChanged(this, id, oldvalue, newValue);
    }

    protected virtual void OnPropertyChanged(int id, object oldValue, object newValue)
    {

    }
    #endregion
    #region 精灵 Actions

    public void AddAction(SpriteAction action)
    {
        if (this.actions == null)
            this.actions = new List<SpriteAction>();
        // The sprite subscribes to the action so that its completion advances the queue; nothing
        // starts until the next ExecuteCurrentAction.
        action.Owner = this;
        action.ActionStateChanged += new ActionHandler(HandleActionActionComplateHandler);
        this.actions.Add(action);
    }

    public void InsertAction(SpriteAction action, int index)
    {
        if (this.actions == null)
            this.actions = new List<SpriteAction>();
        // The index follows List.Insert: 0 makes the new action the next head, and an index above
        // Count throws after the handler has already been attached.
        action.Owner = this;
        action.ActionStateChanged += new ActionHandler(HandleActionActionComplateHandler);
        this.actions.Insert(index, action);
    }

    public void ClearAction()
    {
        ClearAction(true);
    }

    public void ClearAction(bool cancelCurrentAction)
    {
        // With true, the running action is cancelled and dropped together with the whole queue;
        // with false, it stays subscribed and is the only entry left.
        if (cancelCurrentAction && this.currentAction != null)
        {
            this.currentAction.Cancel();
            this.currentAction.ActionStateChanged -= new ActionHandler(HandleActionActionComplateHandler);
            this.currentAction = null;
        }
        if (this.actions != null)
        {
            foreach (SpriteAction item in actions)
            {
                // A current action that is kept stays subscribed and at the head of the queue.
                if (item == this.currentAction)
                    continue;
                // The handler is removed before Cancel, so no state change raised by cancelling
                // reaches the completion handler.
                item.ActionStateChanged -= new ActionHandler(HandleActionActionComplateHandler);
                item.Cancel();
            }
            // Keeps only the preserved current action; once currentAction is null this empties the
            // list.
            this.actions.RemoveAll(item => item != this.currentAction);
        }
    }

    private void HandleActionActionComplateHandler(IAction sender, EnumActionState state)
    {
        // Only a Completed state from the action at the head advances the queue; completions from
        // any other action are ignored.
        if (state == EnumActionState.Completed)
        {
            SpriteAction action = sender as SpriteAction;
            if (this.GetNextAction() == action)
            {
                action.ActionStateChanged -= new ActionHandler(HandleActionActionComplateHandler);
                // When ToWaitingShow is set, looping Idle plays at speed 1 before listeners are
                // notified.
                if (action.ToWaitingShow)
                    this.SetShow("Idle", 1, WrapMode.Loop, false);
                //精灵动作执行完毕则发出通知，让精灵对象执行对应的动作。
                if (this.spriteNotify != null)
                    this.spriteNotify(this, EnumSpriteNotifyType.ActionComplate, action);
                // The head is removed only after notification, so listeners still find it at index
                // 0; currentAction is cleared only when the queue empties, otherwise the next
                // frame starts the new head.
                this.actions.RemoveAt(0);
                if (this.actions.Count <= 0)
                {
                    action = null;
                    this.currentAction = null;
                }
            }
        }
    }

    /// <summary>
    /// This advances one step per frame. A head still in None is started and receives its first
    /// OnUpdate on a later frame. Heads in other states wait for the completion handler to remove
    /// them.
    /// </summary>
    protected virtual void ExecuteCurrentAction(float ElapsedSeconds)
    {
        SpriteAction action = this.GetNextAction();
        if (action == null)
        {
            this.currentAction = null;
            return;
        }

        // Example: with a queue [A, B] and A in None, frame 1 calls A.Execute; each later frame
        // with A in Start calls A.OnUpdate; after A reports Completed and the handler removes it,
        // the next frame starts B.
        if (action.State == EnumActionState.None)
        {
            this.currentAction = action;
            this.DoActionBegin(action);
        }
        else if (action.State == EnumActionState.Start)
        {
            action.OnUpdate(ElapsedSeconds);
        }
    }

    private void DoActionBegin(SpriteAction action)
    {
        action.Execute();
    }

    protected virtual SpriteAction GetNextAction()
    {
        // Returns the head without removing it. The completion handler also uses it to identify
        // the head, so an override changes which completions advance the queue.
        if (this.actions != null && actions.Count > 0)
            return actions[0];
        return null;
    }

    #endregion
    #region 指派命令

    public void DoNotify(EnumSpriteNotifyType type,object content)
    {
        if (this.spriteNotify != null)
            this.spriteNotify(this, type, content);
    }

    #endregion
    #region Effect

    public virtual void AddEffect(SpriteEffect effect)
    {
        if (effect == null)
            return;
        if (this.effects == null)
            this.effects = new List<SpriteEffect>();

        // Immune types are rejected before anything else changes, so an effect of that type that
        // is already attached stays in place.
        for (int i = 0; i < immuneEffectTypeList.Count; i++)
        {
            if (immuneEffectTypeList[i] == effect.effectType)
                return;
        }

        // Only the first effect of the same type is detached and removed, then the new effect is
        // attached and appended. Example: adding a second type-3 effect replaces the first one.
        for ( int i=0; i < this.effects.Count; i++)
        { 
            if( this.effects[i].effectType == effect.effectType )
            {
                this.RemoveEffect(this.effects[i]);
                break;
            }
        }

        effect.Attach(this);
        this.effects.Add(effect);
    }

    public virtual void RemoveEffect(SpriteEffect effect)
    {
        if (effect == null || this.effects == null)
            return;
        // Detach runs even when the effect is not in the list; List.Remove then simply finds
        // nothing.
        effect.Detach();
        this.effects.Remove(effect);
    }

    public void ClearEffects()
    {
        if (this.effects != null)
        {
            // Every effect is detached before the list is emptied; the list object itself is kept.
            foreach (SpriteEffect item in this.effects)
            {
                item.Detach();
            }
            this.effects.Clear();
        }
    }

    protected virtual void RefreshEffects(float ElapsedSeconds)
    {
        if (this.effects != null)
        {
            for (int i = 0; i < this.effects.Count; i++)
            {
                SpriteEffect item = this.effects[i];
                item.OnUpdate(ElapsedSeconds);
                // An effect whose Duration is 0 or below after its update is removed, and i steps
                // back so the element that shifts into slot i is not skipped.
                if (item.Duration <= 0)
                {
                    this.RemoveEffect(item);
                    i--;
                }
            }
        }
    }
    #endregion
    #region 责任链

    public virtual bool Hello(string Command, object Content)
    {
        // Every duty receives the command in order, their results are ignored, and this base
        // version returns true.
        if (this.duties != null)
        {
            foreach (SpriteDuty duty in duties)
            {
                duty.Hello(Command, Content);
            }
        }
        return true;
    }

    public void AddDuty(SpriteDuty duty)
    {
        if (duty == null)
            return;
        if (this.duties == null)
            this.duties = new List<SpriteDuty>();
        duty.Owner = this;
        this.duties.Add(duty);
    }

    public void RemoveDuty(SpriteDuty duty)
    {
        if (duty == null || this.duties == null)
            return;

        this.duties.Remove(duty);
        // The list is set to null once it is empty, matching the lazy creation in AddDuty.
        if (duties.Count <= 0)
            this.duties = null;
    }

    public void ClearDuties()
    {
        if (this.Duties != null)
        {
            this.duties.Clear();
            this.duties = null;
        }
    }
    #endregion

    #region IUpdate
    public virtual void OnUpdate(float ElapsedSeconds)
    {
        // Order within a frame is actions, then effects, then the state machine; FSM stays null
        // until Load runs.
        ExecuteCurrentAction(ElapsedSeconds);
        RefreshEffects(ElapsedSeconds);
        this.FSM.SMUpdate(ElapsedSeconds);
    }

    public virtual void OnFixedUpdate(float ElapsedSeconds)
    {

    }

    public virtual void OnLateUpdate(float ElapsedSeconds)
    {

    }

    public virtual EnumUpdateOrder Order
    {
        // Game.RegisterUpdateObject sorts its update list by the integer value of this property.
        get { return EnumUpdateOrder.First; }
    }
    #endregion

    public virtual void SetSpriteDying()
    {
    }

    public virtual void setSpriteSpeed(float speed)
    {
    }
	
	public virtual void setSpriteAttackSpeed(float speed)
	{
	}

    //角色状态属性
    public virtual EnumSpriteState RoleState { get { return EnumSpriteState.EnumIdle; } set { } }

    #region ILoad
    public void Release()
    {
        // Teardown order: effects are detached, then duties, properties and the action queue are
        // cleared (cancelling the running action), then the subclass hook runs, then the
        // GameObject is deactivated and destroyed. State is set through the setter last, so
        // SpriteStateChanged fires with Disabled.
        ClearEffects();
        ClearDuties();
        ClearProperty();
        ClearAction();
        OnRelease();
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(false);
            MonoBehaviour.Destroy(this.gameObject);
        }
        this.State = EnumObjectState.Disabled;
    }

    protected virtual void OnRelease()
    {

    }
    #endregion

    /// <summary>
    /// 初始化MD的渲染组件
    /// </summary>
    public virtual void InitBaseRenderComponent()
    {
            
    }
}
