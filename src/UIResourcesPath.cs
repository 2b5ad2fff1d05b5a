/// <summary>
/// Resource path prefixes for UI assets, each ending in a slash so a name can be appended.
/// </summary>
public static class UIResourcesPath
{
    public const string UI_PREFAB = "Prefabs/UI/";
    public const string UI_CONTROLS_PREFAB = "Prefabs/UI/Control/";
    public const string UI_TEXTURE = "UI/Texture/";
}
