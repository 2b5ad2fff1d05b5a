/*
 * Shop page; centering adds nothing beyond the base behaviour.
 */
using UnityEngine;

/// <summary>
/// 商城
/// </summary>
public class DragPanel_Shop : PanelDragControl
{
    protected override void CenteredPanel()
    {
        base.CenteredPanel();
    }

}
