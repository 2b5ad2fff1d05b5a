using UnityEngine;

/// <summary>
/// 滑动的  战斗的 面板
/// </summary>
public class DragPanel_Fight : PanelDragControl
{
    // Use this for initialization
    void Awake()
    {

    }


    /// <summary>
    /// Adds nothing beyond the base centering hook.
    /// </summary>
    protected override void CenteredPanel()
    {
        base.CenteredPanel();
    }
}
