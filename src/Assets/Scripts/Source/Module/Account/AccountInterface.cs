/*
 * Holds the last recorded amount of three resource types in static fields that last for the whole
 * process. GetBeforeResNum and SetBeforeResNum read and write them by AccountType.
 */
using UnityEngine;

/// <summary>
/// 货币及体力类型
/// </summary>
public class AccountInterface
{
    static int _beforeSysGold = 0;
    static int _beforeStone = 0;
    //用静态，整个生命周期都有效

    public static int GetBeforeResNum(AccountType type)
    {
        // Only GrowGold, SystemGold and Stone are stored. Any other type logs an error and reads
        // as 0, and SetBeforeResNum ignores it.
        switch (type)
        {
            case AccountType.GrowGold:
                return _beforeGrowGold;
            case AccountType.SystemGold:
                return _beforeSysGold;
            case AccountType.Stone:
                return _beforeStone;
            default:
                Debug.LogError("资源类型错误");
                return 0;
        }
    }

    public static void SetBeforeResNum(AccountType type, int value)
    {
        switch (type)
        {
            case AccountType.GrowGold:
                _beforeGrowGold = value;
                break;
            case AccountType.SystemGold:
                _beforeSysGold = value;
                break;
            case AccountType.Stone:
                _beforeStone = value;
                break;
            default:
                Debug.LogError("资源类型错误");
                break;
        }
    }

    //生长币的值得单独处理 ，不用update记录上次值，而是GamePlayerModel的update()里进行记录
    static int _beforeGrowGold = 0;

}
