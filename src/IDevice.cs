/*
 * Declares the calls a platform device layer must offer, most of them taking a string named json.
 */
using System;

public interface IDevice
{
    void Init();
    void Login(String json);
    void Logout(String json);
    void SwitchAccount(String json);
    void Pay(String json);
    String GetServerAddress(String json);     //获取登录服务器地址 format:  ip:port
    String GetVersionName(String json);
    String GetVersionCode(String json);
    void Exit(String json);
    /// <summary>
    /// Only ShareGame takes a typed object rather than a string.
    /// </summary>
    void ShareGame(ShareObject shareObject);
}
