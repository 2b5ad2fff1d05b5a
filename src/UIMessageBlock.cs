/*
 * Makes a UI panel swallow touches by adding a large child with an NGUI widget and a box collider
 * at depth -1, optionally forwarding clicks on it to a delegate. UIExtraManager creates it, sets
 * UIMessageBlockEvt and isActiveJoystick, then calls InitMessageBlock. SetBlockObjEnable later
 * shows or hides the blocker.
 */
using UnityEngine;

public class UIMessageBlock : MonoBehaviour
{
    /// <summary>
    /// 分配给messageBlock对象的方法
    /// </summary>
    public UIEventListener.VoidDelegate UIMessageBlockEvt;
    [HideInInspector]
    public UIWidget maskWidget;//mask只在初始化UI时使用一次，此处保存为后面隐藏遮罩使用

    /// <summary>
    /// 专门用来ui屏蔽的对象的父节点
    /// </summary>
    private GameObject messageBlockObj;

    /// <summary>
    /// 是否屏蔽摇杆
    /// </summary>
    public bool isActiveJoystick = true;

    /// <summary>
    /// 外部获取的接口
    /// </summary>
    [HideInInspector]
    public GameObject MessageBlockObj
    {
        get
        {
            return this.messageBlockObj;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitMessageBlock()
    {
        // Each call creates another child. The widget and the collider both use 1920, so the drawn
        // area and the hit area match, and the child takes the parent's layer.
        this.messageBlockObj = new GameObject();
        if (this.messageBlockObj != null)
        {
            this.messageBlockObj.name = "UIMessageBlock";
            var blockSelfTransform = this.messageBlockObj.transform;
            blockSelfTransform.parent = this.gameObject.transform;
            blockSelfTransform.localPosition = Vector3.zero;
            blockSelfTransform.localRotation = Quaternion.identity;
            blockSelfTransform.localScale = Vector3.one;
            this.messageBlockObj.layer = this.gameObject.layer;

            var widget = this.messageBlockObj.AddComponent<UIWidget>();
            widget.height = 1920;
            widget.width = 1920;
            widget.depth = -1;
        }

        var boxCollider = this.messageBlockObj.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(1920, 1920, 1);
        boxCollider.center = new Vector3(0, 0, 0);
        // The delegate is read only here, so setting UIMessageBlockEvt after this call does not
        // affect clicks.
        if (UIMessageBlockEvt != null)
        {
            UIEventListener.Get(this.messageBlockObj).onClick += this.UIMessageBlockEvt;
        }
        
    }

    public void SetBlockObjEnable(bool enable)
    {
        // Does nothing before InitMessageBlock has run.
        if (this.messageBlockObj == null)
        {
            return;
        }
        this.messageBlockObj.SetActive(enable);
    }

    void OnDestroy()
    {
    }
}
