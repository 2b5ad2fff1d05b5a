/// <summary>
/// 模块基类
/// Load：Loading→OnLoad→（自动）注册到ModuleManager→Ready
/// Release：OnRelease→Disabled（不调用UnRegisterModule，UnRegisterModule会调用Release）
/// </summary>
public class BaseObject : ILoad
{
    /// <summary>
    /// Starts at Initial; Load moves it through Loading to Ready, and Release sets Disabled.
    /// </summary>
    private EnumObjectState state = EnumObjectState.Initial;

    public BaseObject()
    {
    }

    /// <summary>
    /// 加载时是否自动注册到模块管理器
    /// </summary>
    protected bool AutoRegisterToModuleManager { get; set; }

    public EnumObjectState State
    {
        get { return state; }
    }

    public void Load()
    {
        state = EnumObjectState.Loading;
        OnLoad();
        // Registration happens after OnLoad and before Ready, so the module manager receives the
        // object while its State is still Loading.
        if (AutoRegisterToModuleManager)
        {
            ModuleManager.Instance.RegisterModule(this);
        }
        state = EnumObjectState.Ready;
    }

    public void Release()
    {
        // OnRelease runs while State still holds its previous value; Disabled is set only after it
        // returns.
        OnRelease();
        state = EnumObjectState.Disabled;
    }

    protected virtual void OnLoad()
    {
    }

    protected virtual void OnRelease()
    {
    }
}
