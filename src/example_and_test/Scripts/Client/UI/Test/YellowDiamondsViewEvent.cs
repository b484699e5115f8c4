/// <summary>
/// 黄钻信息界面事件
/// </summary>
public enum YellowDiamondsViewEvent
{
    /// <summary>
    /// 点击签到按钮
    /// </summary>
    ClickYellowDiamondsDailyGetBtn,

    /// <summary>
    /// 点击每日礼包领取按钮
    /// </summary>
    ClickYellowDiadmondDailyGiftItem,
}
