/*
 * Shows one player's action status as a label plus exactly one of three sprites for waiting, doing
 * or done. Init stores the name and process type and starts in the waiting state, after which
 * Waiting, Doing and Done can be called in any order. Only the night type appends the state phrase
 * to the name. Cop and day show the bare name, and any other type leaves the label text as it was
 * while the sprites still switch.
 */
using UnityEngine;

/// <summary>
/// 行动状态列表项
/// </summary>
public class ActionStatusItem : MonoBehaviour
{
    public UILabel label_actionStatusDesc;

    public UISprite sprite_done;
    public UISprite sprite_doing;
    public UISprite sprite_waiting;

    /// <summary>
    /// 行动结束
    /// </summary>
    public const string done = "行动结束";
    /// <summary>
    /// 正在行动
    /// </summary>
    public const string doing = "正在行动";
    /// <summary>
    /// 准备行动
    /// </summary>
    public const string waiting = "准备行动";

    GameModule gameModule;
    string identityName;
    EnumProcessType type;

    /// <summary>
    /// Defaults to night, so a caller that passes only a name gets the name followed by the waiting
    /// phrase right after Init.
    /// </summary>
    public void Init(string name, EnumProcessType type = EnumProcessType.night)
    {
        gameModule = ModuleManager.Instance.GetModule<GameModule>();
        this.identityName = name;
        this.type = type;

        Waiting();
    }

    public void Waiting()
    {
        switch (type)
        {
            case EnumProcessType.night:
                label_actionStatusDesc.text = identityName + waiting;
                break;
            case EnumProcessType.cop:
            case EnumProcessType.day:
                label_actionStatusDesc.text = identityName;
                break;
            default:break;
        }

        // Waiting, Doing and Done each activate one sprite and hide the other two, so the visible
        // state depends only on the last call.
        sprite_waiting.gameObject.SetActive(true);
        sprite_doing.gameObject.SetActive(false);
        sprite_done.gameObject.SetActive(false);
    }

    public void Doing()
    {
        switch (type)
        {
            case EnumProcessType.night:
                label_actionStatusDesc.text = identityName + doing;
                break;
            case EnumProcessType.cop:
            case EnumProcessType.day:
                label_actionStatusDesc.text = identityName;
                break;
            default: break;
        }
        sprite_waiting.gameObject.SetActive(false);
        sprite_doing.gameObject.SetActive(true);
        sprite_done.gameObject.SetActive(false);
    }

    public void Done()
    {
        switch (type)
        {
            case EnumProcessType.night:
                label_actionStatusDesc.text = identityName + done;
                break;
            case EnumProcessType.cop:
            case EnumProcessType.day:
                label_actionStatusDesc.text = identityName;
                break;
            default: break;
        }
        sprite_waiting.gameObject.SetActive(false);
        sprite_doing.gameObject.SetActive(false);
        sprite_done.gameObject.SetActive(true);
    }
}
