/*
 * Resumes the player's scene from the server's scene value. If no scene is loaded, or the current
 * one is not the main scene, it switches to the main scene and passes GameModule.RePlayGame and
 * the scene value to ChangeScene; if the main scene is already current, it calls RePlayGame
 * directly.
 */
using UnityEngine;

public class Handle_RoleCurrentScene : MessageHandleBase
{
    public Handle_RoleCurrentScene()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        int currentScene = 0;
        // Without a scene field, nothing happens.
        if (callback.data.HasField("scene"))
        {
            callback.data.GetField(ref currentScene, "scene");
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            if (SceneLogicManager.Instance.CurrentScene == null)
            {
                SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, false, true, gameModule.RePlayGame, currentScene);
            }
            else
            {
                if (SceneLogicManager.Instance.CurrentScene.CurrentSceneId != (int)EnumSceneID.MainScene)
                {
                    SceneLogicManager.Instance.ChangeScene((int)EnumSceneID.MainScene, false, true, gameModule.RePlayGame, currentScene);
                }
                else
                {
                    gameModule.RePlayGame(currentScene);
                }
            }
        }
    }
}
