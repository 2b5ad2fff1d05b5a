/// <summary>
/// Message box layouts numbered 0 to 2, so the default value 0 is singleButton.
/// </summary>
public enum EnumMessageBoxType
{
    singleButton = 0,
    singleButtonHideClose = 1,
    doubleButton = 2
}
