/// <summary>
/// 用户模型事件
/// </summary>
public enum UserModelEvent
{
    /// <summary>
    /// 钻石发生改变
    /// </summary>
    DiamondChanged,

    /// <summary>
    /// 体力发生改变
    /// </summary>
    EnergyChanged,

    /// <summary>
    /// 鱼发生改变
    /// </summary>
    FishsChanged,

    /// <summary>
    /// 怪物发生改变
    /// </summary>
    MonstersChanged,

    /// <summary>
    /// 增加时间
    /// </summary>
    AddTime,

    /// <summary>
    /// 大地图钻石产出速度变更
    /// </summary>
    DevelopMapProduceDiamondSpeedChanged,

    /// <summary>
    /// 人物底座发生变化
    /// </summary>
    SceneThingChange,
}
