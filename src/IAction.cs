using System;

//Action状态改变时所用的委托
public delegate void ActionHandler(IAction sender, EnumActionState state);
//Action执行完毕后所触发的委托,此时Action始终为结束状态
public delegate void ActionUpdateCompletedHandler(IAction sender);

/// <summary>
/// Values run 0 to 5 in order, so inserting a member shifts every later value. None, at 0, is what
/// an unset field holds. Completed and Canceled are the end states described below.
/// </summary>
public enum EnumActionState
{
    None,
    Start,
    Update,
    Completed,
    Canceled,
    Stoped
}

/// <summary>
/// 动作，需要UpdateHost支持
/// 当对一个动作进行Start后，该动作的状态将变为EnumActionState.Start，当Play之后，EnumActionState.Start将会改变为
/// EnumActionState.Update，Action将会自动的添加到Host类中，当动作执行完毕后，状态将变为EnumActionState.Completed.
/// 此时，该动作将会自动从Host中移除。EnumActionState.Completed是一种终止状态，该状态意味着动作完成。除此之外，
/// 动作还有EnumActionState.Cancel的终止状态，表示动作被取消。可以通过Cancel()和Stop()方法取消一个动作，不同的是，
/// 前者只是简单的取消动作，不执行任何操作，后者将会执行指定的结束操作
/// </summary>
public interface IAction : ICommand
{
    /// <summary>
    /// 是否正在等待完成,如果是，动作将等待一个异步操作的完成，由实现该动作的类来实现
    /// </summary>
    Boolean WaitingToCompleted{get;set;}
    /// <summary>
    /// 获取或设置动作是否暂停
    /// </summary>
    Boolean IsPause{get;set;}
    /// <summary>
    /// 获取当前动作的状态
    /// </summary>
    EnumActionState State{get;}
    /// <summary>
    /// 获取或设置当canceled状态时，动作是否会继续执行余下的代码
    /// </summary>
    Boolean CanCancel{get;set;}
    /// <summary>
    /// 取消动作
    /// </summary>
    void Cancel();
    /// <summary>
    /// 暂停动作
    /// </summary>
    void Pause();
    /// <summary>
    /// 开始进行动作
    /// </summary>
    void Play();
    /// <summary>
    /// 停止动作
    /// </summary>
    void Stop();
    /// <summary>
    /// 动作状态被修改时触发的事件
    /// </summary>
    event ActionHandler ActionStateChanged;
    /// <summary>
    /// 动作在运行中所发生的事件
    /// </summary>
    event ActionUpdateCompletedHandler ActionUpdateCompleted ;
}
