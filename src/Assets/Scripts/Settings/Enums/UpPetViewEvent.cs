/// <summary>
/// 宠物界面事件
/// </summary>
public enum UpPetViewEvent
{
    /// <summary>
    /// 派遣宠物到大地图
    /// </summary>
    DispatchPetToDevelopMap,

    /// <summary>
    /// 从大地图召回宠物
    /// </summary>
    CallbackPetFromDevelopMap,

    /// <summary>
    /// 派遣宠物隐藏动画结束
    /// </summary>
    OnHideAnimEnd,
}
