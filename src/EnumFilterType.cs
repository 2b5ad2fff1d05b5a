/// <summary>
/// 通讯过滤器类型
/// </summary>
public enum EnumFilterType
{
    /// <summary>
    /// 默认
    /// </summary>
    None = 0,
    /// <summary>
    /// 文本
    /// </summary>
    String = 1,
    /// <summary>
    /// 协议缓冲
    /// </summary>
    Protobuf = 2,
    /// <summary>
    /// Json字符串
    /// </summary>
    Json = 3
}
