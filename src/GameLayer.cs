/*
 * Names layer numbers: zero, and the layers used for UI.
 */
using UnityEngine;

public class GameLayer
{
    public const int Nothing = 0;
    public const int UI = 8;
    public const int UI_3D = 9;
    public const int UI_Trigger = 12;
}
