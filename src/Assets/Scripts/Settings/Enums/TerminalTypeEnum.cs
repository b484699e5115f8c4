/// <summary>
/// 游戏平台 (哪种设备)
/// </summary>
public enum TerminalTypeEnum
{
    WEB = 1,
    IPAD = 2,
    IPHONE = 3,
    ANDDROID = 4,
    AND_GPLAY = 5,
    AND_KINDLE = 6
}
