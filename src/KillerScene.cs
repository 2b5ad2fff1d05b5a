/// <summary>
/// 狼人杀主场景（EnumSceneID.MainScene）
/// </summary>
public class KillerScene : BaseScene
{
    public KillerScene()
    {
        CurrentSceneId = (int)EnumSceneID.MainScene;
    }

    /// <summary>
    /// 游戏开始：为每个对战玩家创建角色精灵，显示主场景，打开房间界面
    /// </summary>
    /// <param name="reconnect">是否断线重连</param>
    public void GameBegin(bool reconnect = false)
    {
        // Sprites from an earlier round are released first, so calling GameBegin again, for
        // example on reconnect, does not leave duplicate role sprites.
        ReleaseSprites();
        // 场景没有SceneRender（3D场景未加载）时没有可摆放角色的地方
        if (sceneRender != null)
        {
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
            {
                // One RoleSprite is made for each entry of BattlePlayers, in list order, and each
                // is loaded before being added to the scene.
                RoleSprite sprite = new RoleSprite(gameModule.BattlePlayers[i]) { CurrentScene = this };
                sprite.Load();
                AddSprite(sprite);
            }
            sceneRender.ShowMainScene();
        }
        // The room UI opens even when sceneRender is missing, and the reconnect flag is passed on
        // to it as a UI parameter.
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theRoomUI, reconnect);
    }

    /// <summary>
    /// 离开游戏：释放角色精灵，回到大厅场景和大厅界面
    /// </summary>
    public void GameEnd()
    {
        ReleaseSprites();
        if (sceneRender != null)
            sceneRender.ShowLoginScene();
        UIManager.Instance.OpenMutexUI(true, EnumUIType.theMainUI);
    }

    /// <summary>
    /// 游戏结束：释放角色精灵（没有游戏时也可调用）
    /// </summary>
    public void GameOver()
    {
        // Unlike GameEnd, this leaves the scene view and the open UI as they are.
        ReleaseSprites();
    }

    /// <summary>
    /// 角色互动：发起者头顶显示互动图标，有目标时播放目标屏幕特效
    /// </summary>
    public void SpriteInteractAction(int sourceIndex, int targetIndex, int actionId)
    {
        // The prototype is looked up by actionId before any sprite check, and the same object
        // feeds both the head icon and the screen effect.
        InteractPrototype interactPrototype = PrototypeManager.Instance.GetPrototype<InteractPrototype>(actionId);
        RoleSprite source = GetSpriteByIndex(sourceIndex) as RoleSprite;
        if (source != null)
        {
            source.AddHeadInteractIcon(interactPrototype);
        }
        // Only the target's existence is checked. The notification carries the interaction
        // prototype, not the target sprite or its index.
        if (GetSpriteByIndex(targetIndex) != null)
        {
            Singleton<MessageController>.Instance.SendNotification("PlayTargetScreenEffect", this, interactPrototype);
        }
    }
}
