/*
 * Base for scene logic objects that exist before their scene has finished loading. The constructor
 * subscribes to the scene-change notification and joins Game's update list. The SceneRender
 * reference is picked up only when that notification arrives. Sprites are kept by seat and updated
 * every frame in the Second update order. Release drops the sprites and undoes both subscriptions,
 * so a scene that is no longer used should be released or it keeps receiving updates and
 * notifications.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景逻辑基类
/// 实例在场景加载之前创建，场景加载完成（"gamescene_changecomplete"）后绑定场景中的SceneRender。
/// 场景持有并每帧更新自己的精灵。
/// </summary>
public class BaseScene : IUpdate
{
    /// <summary>
    /// 场景渲染（场景加载完成后绑定）
    /// </summary>
    public SceneRender sceneRender;

    /// <summary>
    /// 场景中的精灵，key为座位索引
    /// </summary>
    protected Dictionary<int, BaseSprite> dicSprites = new Dictionary<int, BaseSprite>();

    public BaseScene()
    {
        Singleton<MessageController>.Instance.AddNotification("gamescene_changecomplete", SceneChangeComplete);
        Game.Instance.RegisterUpdateObject(this);
    }

    /// <summary>
    /// 场景编号（EnumSceneID）
    /// </summary>
    public int CurrentSceneId { get; protected set; }

    private void SceneChangeComplete(Notification notify)
    {
        // Takes whichever SceneRender the loaded scene contains; the field stays null if there is
        // none.
        sceneRender = Object.FindObjectOfType<SceneRender>();
    }

    /// <summary>
    /// 按座位取精灵，没有则为null
    /// </summary>
    public BaseSprite GetSpriteByIndex(int seat)
    {
        BaseSprite sprite = null;
        dicSprites.TryGetValue(seat, out sprite);
        return sprite;
    }

    protected void AddSprite(BaseSprite sprite)
    {
        // Keyed by sprite.Index, so a second sprite with the same seat replaces the first in the
        // map without releasing it.
        dicSprites[sprite.Index] = sprite;
    }

    /// <summary>
    /// 释放场景中所有精灵
    /// </summary>
    protected void ReleaseSprites()
    {
        // The values are copied and the map is cleared before any Release runs, so a sprite's
        // Release cannot change the collection being walked.
        List<BaseSprite> sprites = new List<BaseSprite>(dicSprites.Values);
        dicSprites.Clear();
        for (int i = 0; i < sprites.Count; i++)
        {
            sprites[i].Release();
        }
    }

    public void Release()
    {
        ReleaseSprites();
        Singleton<MessageController>.Instance.RemoveNotification("gamescene_changecomplete", SceneChangeComplete);
        Game.Instance.UnRegisterUpdateObject(this);
        sceneRender = null;
    }

    #region IUpdate
    public EnumUpdateOrder Order
    {
        get { return EnumUpdateOrder.Second; }
    }

    public void OnUpdate(float ElapsedSeconds)
    {
        // Iterates over a copy, so a sprite update that adds or removes sprites does not break the
        // enumeration.
        foreach (BaseSprite sprite in new List<BaseSprite>(dicSprites.Values))
        {
            sprite.OnUpdate(ElapsedSeconds);
        }
    }

    public void OnFixedUpdate(float ElapsedSeconds)
    {
    }

    public void OnLateUpdate(float ElapsedSeconds)
    {
    }
    #endregion
}
