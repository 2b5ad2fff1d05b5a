/*
 * Competition page of the main swipe panel. After the base handling, centering and un-centering
 * are forwarded to a CompeteUI on the same GameObject. That component is looked up on first use
 * and then cached.
 */
using UnityEngine;

/// <summary>
/// 滑动的子面板 排队的
/// </summary>
public class DragPanel_Compete : PanelDragControl
{

    /// <summary>
    /// 面板居中之后的动作 可以进行初始化界面数据
    /// </summary>
    CompeteUI _compete;
    protected override void CenteredPanel()
    {
        base.CenteredPanel();
        if (_compete == null)
            _compete = this.gameObject.GetComponent<CompeteUI>();
         _compete.CenterPanel();
    }

    /// <summary>
    /// 取消居中
    /// </summary>
    public override void CancelCenterPanel()
    {
        base.CancelCenterPanel();
        if (_compete == null)
            _compete = this.gameObject.GetComponent<CompeteUI>();
        _compete.CancelCenterPanel();
        
    }
}
