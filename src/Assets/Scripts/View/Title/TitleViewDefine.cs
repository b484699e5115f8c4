public static class TitleViewDefine
{
    /// <summary>
    /// 标题界面显出
    /// </summary>
    public const string kShowMainAnimation = "TitleView-ShowMain";

    /// <summary>
    /// 标题界面隐藏
    /// </summary>
    public const string kHideMainAnimation = "TitleView-HideMain";
}
