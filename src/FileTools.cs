/*
 * Wraps two Unity lookups: reading a text asset by its Resources path, and building the persistent
 * data folder path with a trailing slash.
 */
using UnityEngine;

/// <summary>
/// 文件工具
/// </summary>
public static class FileTools
{
    /// <summary>
    /// 读取Resources下的文本（如 "Data/Config/LevelPrototype"），没有时返回null
    /// </summary>
    public static string GetResourcesFileToString(string path)
    {
        // The as-cast turns both a missing asset and a non-text asset into null, so either case
        // returns null.
        TextAsset text = Resources.Load(path) as TextAsset;
        if (text == null)
        {
            return null;
        }
        return text.text;
    }

    /// <summary>
    /// 数据保存路径
    /// </summary>
    public static string GetSaveDataPath()
    {
        return Application.persistentDataPath + "/";
    }
}
