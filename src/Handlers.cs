/// <summary>
/// Delegate types for the callbacks objects raise: button touches, process completion and update
/// completion, scene and sprite notifications, property and state changes, and fired triggers.
/// </summary>
public delegate void OnTouchButtonHandler(ButtonScript obj, object args, object param1, object param2);
public delegate void ProcessCompletedHandler(IProcess sender, bool stoped);
public delegate void ProcessUpateCompletedHandler(IProcess sender);
/// <summary>
/// The first argument is a BaseScene.
/// </summary>
public delegate void SceneNotifyHandler(BaseScene scene, EnumSceneNotifyType type, object content);
public delegate void SpriteNotifyHandler(BaseSprite sprite, EnumSpriteNotifyType type, object content);
/// <summary>
/// Carries the property id with its old and new values, the same arguments
/// IDynamicProperty.DoPropertyChanged takes.
/// </summary>
public delegate void SpritePropertyChangedHandler(BaseSprite sprite, int id, object oldValue, object newValue);
/// <summary>
/// The new state comes before the old one, as in StateChangedHandler below.
/// </summary>
public delegate void SpriteStateChangeHandler(BaseSprite sprite, EnumObjectState newState, EnumObjectState oldState);
public delegate void StateChangedHandler(object sender, EnumObjectState newState, EnumObjectState oldState);
public delegate void TriggeredHandler(ITrigger trigger);
