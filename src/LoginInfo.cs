/*
 * Parses the login configuration from a decoded key-value dictionary. LoginInfo.Parse reads
 * numeric limits and the video keys, and turns a nested "server" entry into a ServerInfo that it
 * adds to serverInfoList. Each Parse fills only the keys present and leaves other fields as they
 * were.
 */
using UnityEngine;
using System.Collections.Generic;

//游戏的基本信息
public class ServerInfo
{
    public string gameVersion;   //内部版本号
    public string miniVersion;   //外部版本号
    public string gameServerIP; //ip加端口
    public int serverID;      //服务器顺序ID
    public ServerInfo()
    {
    }

    /// <summary>
    /// Values are read through ToString, so any object type is accepted. serverID must then parse
    /// as an integer, or int.Parse throws.
    /// </summary>
    public void Parse(Dictionary<string, object> dictData)
    {
        if (dictData.ContainsKey("gameVersion"))
        {
            this.gameVersion = dictData["gameVersion"].ToString();
        }

        if (dictData.ContainsKey("miniVersion"))
        {
            this.miniVersion = dictData["miniVersion"].ToString();
        }

        if (dictData.ContainsKey("gameServerIP"))
        {
            this.gameServerIP = dictData["gameServerIP"].ToString();
        }

        if (dictData.ContainsKey("serverID"))
        {
            this.serverID = int.Parse(dictData["serverID"].ToString());
        }
    }
}

public class LoginInfo
{
    public int createRoomCoin;          //创建房间消费
    public int matchingTime;            //匹配倒计时时间
    public int beginCoin;               //游戏初始金钱
    public int heartBeat;               //心跳间隔时间
    public int contestNum;              //完成竞赛任务要求局数
    public int contestExp;              //完成竞赛任务奖励体力
    public int barrageLength;           //弹幕允许发送最大长度
    public int messageLength;           //聊天允许发送最大长度

    public string appID;                //视频键
    public string appKey;               //视频公钥

    /// <summary>
    /// Starts empty and is filled only by the "server" branch of Parse.
    /// </summary>
    public List<ServerInfo> serverInfoList = new List<ServerInfo>();

    public LoginInfo()
    {
    }

    public void Parse(Dictionary<string, object> dictData)
    {
        // Every numeric setting goes through ToString and int.Parse, so a value of 100 or "100"
        // both give 100. A non-numeric string throws and stops parsing of the remaining keys.
        if (dictData.ContainsKey("create_room_coin"))
        {
            this.createRoomCoin = int.Parse(dictData["create_room_coin"].ToString());
        }

        if (dictData.ContainsKey("matching_time"))
        {
            this.matchingTime = int.Parse(dictData["matching_time"].ToString());
        }

        if (dictData.ContainsKey("begin_coin"))
        {
            this.beginCoin = int.Parse(dictData["begin_coin"].ToString());
        }
        if (dictData.ContainsKey("heart_beat"))
        {
            this.heartBeat = int.Parse(dictData["heart_beat"].ToString());
        }
        if (dictData.ContainsKey("contest_num"))
        {
            this.contestNum = int.Parse(dictData["contest_num"].ToString());
        }
        if (dictData.ContainsKey("contest_exp"))
        {
            this.contestExp = int.Parse(dictData["contest_exp"].ToString());
        }
        if (dictData.ContainsKey("barrage_length"))
        {
            this.barrageLength = int.Parse(dictData["barrage_length"].ToString());
        }
        if (dictData.ContainsKey("msg_length"))
        {
            this.messageLength = int.Parse(dictData["msg_length"].ToString());
        }

        // Appends rather than replaces, so calling Parse twice with a server entry leaves two
        // ServerInfo items. The entry is read as a nested dictionary.
        if (dictData.ContainsKey("server"))
        {
            Dictionary<string, object> dictDataTemp = dictData["server"] as Dictionary<string, object>;
            ServerInfo serverInfo = new ServerInfo();
            serverInfo.Parse(dictDataTemp);
            serverInfoList.Add(serverInfo);
        }

        if (dictData.ContainsKey("appID"))
        {
            this.appID = dictData["appID"].ToString();
        }
        if (dictData.ContainsKey("appKey"))
        {
            this.appKey = dictData["appKey"].ToString();
        }
    }
}
