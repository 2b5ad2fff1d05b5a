using UnityEngine;

/// <summary>
/// 安卓、IOS 的SDK回调脚本
/// </summary>
public class SDKCallback : MonoBehaviour
{

    ////有户登录游戏回调
    public void LoginCallback(string json)
    {
        //解析数据
        JSONObject jb = new JSONObject(json);
    }
}
