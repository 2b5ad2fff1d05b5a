/// <summary>
/// Named mount points on a sprite: chest, foot and head.
/// </summary>
public enum SpriteMountPoint
{
    Chest = 0,
    Foot = 1,
    Head = 2
}
