using UnityEngine;

/// <summary>
/// 升级标签
/// </summary>
public class UpgradeTag : UITag
{

    /// <summary>
    /// 显示剩余时间文本
    /// </summary>
    public UILabel LeftTimeLabel;

    /// <summary>
    /// showbar
    /// </summary>
    public UIProgressBar LeftTimeBar;
}
