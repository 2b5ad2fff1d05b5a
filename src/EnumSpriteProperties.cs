using System;

/// <summary>
/// 精灵属性类型(用于读取或设置精灵的特有属性)
/// </summary>
public enum EnumSpriteProperties
{
    /// <summary>
    /// 精灵原型ID
    /// </summary>
    PrototypeID,
    /// <summary>
    /// 精灵名字
    /// </summary>
    Name,
    /// <summary>
    /// 精灵类型
    /// </summary>
    Type,
    /// <summary>
    /// 精灵阵营
    /// </summary>
    Camp,
    /// <summary>
    /// 精灵位置
    /// </summary>
    Position,
    /// <summary>
    /// 精灵的初始位置
    /// </summary>
    HomePosition,
    /// <summary>
    /// 精灵的初始朝向
    /// </summary>
    HomeRotation,
    /// <summary>
    /// 精灵ID
    /// </summary>
    ID,
    /// <summary>
    /// 位置索引(-1表示此ID没有索引)
    /// </summary>
    Index,
    /// <summary>
    /// 精灵标签
    /// </summary>
    Tag
}
