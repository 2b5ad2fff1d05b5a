using UnityEngine;

public class ShareObject
{
    /// <summary>
    /// Every field starts as an empty string instead of null, so the share code can read them
    /// without null checks.
    /// </summary>
    public ShareObject()
    {
        Title = string.Empty;
        Content = string.Empty;
        PicPath = string.Empty;
        URL = string.Empty;
    }

    /// <summary>
    /// 标题。
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 内容。
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// 图片。
    /// </summary>
    public string PicPath { get; set; }

    /// <summary>
    /// URL地址。
    /// </summary>
    public string URL { get; set; }
}
