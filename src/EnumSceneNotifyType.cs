public enum EnumSceneNotifyType
{
    /// <summary>
    /// Values are implicit, from SceneChangeComplete at 0 and BattleEnd at 1 up to SpriteInRange at
    /// 6.
    /// </summary>
    SceneChangeComplete,
    BattleEnd,
    /// <summary>
    /// 按下对象
    /// </summary>
    TouchDownObject,
    /// <summary>
    /// 放开对象
    /// </summary>
    TouchUpObject,
    /// <summary>
    /// 对战开始
    /// </summary>
    BattleBegin,
    /// <summary>
    /// 精灵死亡
    /// </summary>
    SpriteDead,
    /// <summary>
    /// 精灵进入攻击范围
    /// </summary>
    SpriteInRange
}
