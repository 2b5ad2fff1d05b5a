/// <summary>
/// Panel slots numbered 0 to 4, with Panel_null at 5 rather than at the default 0.
/// </summary>
public enum EnumMainDragPanelType
{
    Panel_Compete = 0,
    Panel_Room = 1,
    Panel_Fight = 2,
    Panel_Friend = 3,
    Panel_Shop = 4,
    Panel_null = 5
}
