/// <summary>
/// Scene ids 1 to 3, with Null at 0 so the default value names no scene.
/// </summary>
public enum EnumSceneID
{
    Null = 0,
    StartScene = 1,
    LoginScene = 2,
    MainScene = 3
}
