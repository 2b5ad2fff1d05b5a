/*
 * Holds a rendered character's Inspector references, such as the renderer, the animation
 * components, the mount points and the camera offset, together with a link back to its sprite.
 * GetMountPoint maps a mount kind to a GameObject.
 */
using UnityEngine;

public class BaseRenderComponent : MonoBehaviour
{
    #region 变量
    public Renderer render;
    public Animation spriteAnimation;
    public Animator spriteAnimator;
    public GameObject chestPoint;
    public GameObject headPoint;//上方挂点
    public bool hasHpBar;//头顶血条
    public bool hasShadow;//阴影
    public Vector3 cameraOffset = new Vector3(0, 7, -10);//角色相机
    public GameObject cameraPoint;
    /// <summary>
    /// The owner is assigned from code when a sprite binds this component, for example in
    /// RoleSprite.InitBaseRenderComponent.
    /// </summary>
    [HideInInspector]
    public BaseSprite owner;
    public GameObject[] effectMountPoint;
    public int prototypeID = -1;
    public int ID = -1;
    #endregion

    /// <summary>
    /// Foot is the object itself. Chest and Head may be null if they are not assigned in the
    /// Inspector.
    /// </summary>
    public GameObject GetMountPoint(SpriteMountPoint spriteMountPoint)
    {
        switch (spriteMountPoint)
        {
            case SpriteMountPoint.Chest:
                return chestPoint;
            case SpriteMountPoint.Foot:
                return this.gameObject;
            case SpriteMountPoint.Head:
                return headPoint;
            default:
                return null;
        }
    }

    /// <summary>
    /// Unity calls this when a mouse press that began on this object's collider is released. The
    /// release selects the owner in the interaction module.
    /// </summary>
    void OnMouseUp()
    {
        // A click that lands on NGUI UI is ignored, so the character isn't selected through a
        // panel.
        if (UICamera.isOverUI)
        {
            return;
        }
        if (owner != null)
        {
            ModuleManager.Instance.GetModule<InteractActionModule>().SelectTarget(owner);
        }
    }
}
