/*
 * Works out damage for a mode from attackingGardsMaxLevel on the AttackMode or ReplayMode
 * instance. The level picks the item that TSelfNumberSettingMgr returns for 13, and that item's
 * consume value, converted to int, is the result.
 */
using UnityEngine;
using System;

/// <summary>
/// 伤害计算方式
/// </summary>
public enum DamageModeType
{
    /// <summary>
    /// 进攻模式伤害
    /// </summary>
    Attack,

    /// <summary>
    /// 复仇模式伤害
    /// </summary>
    Replay,
}

/// <summary>
/// 伤害计算工具
/// </summary>
public class DamageUtility
{
    private static int Damage;

    /// <summary>
    /// Holds the level from the most recent call; both modes share it.
    /// </summary>
    private static int LastMaxGardLv=0;
    /// <summary>
    /// 重开时候的伤害
    /// </summary>
    /// <returns></returns>
    public static int RestartDamage()
    {
        return 0;
    }
    

    public static int KillDammage(DamageModeType type)
    {

        switch (type)
        {
            case DamageModeType.Attack:
                if (LastMaxGardLv != AttackMode.instant.attackingGardsMaxLevel)
                {
                    LastMaxGardLv = AttackMode.instant.attackingGardsMaxLevel;
                }
                return Convert.ToInt32( TSelfNumberSettingMgr.Instance.GetItem(13, LastMaxGardLv).consume);
                
            case DamageModeType.Replay:
                if (LastMaxGardLv != ReplayMode.instant.attackingGardsMaxLevel)
                {
                    LastMaxGardLv = ReplayMode. instant.attackingGardsMaxLevel;
                }
                return Convert.ToInt32(TSelfNumberSettingMgr.Instance.GetItem(13, LastMaxGardLv).consume);
            // Any other mode value gives zero damage.
            default:
                return 0;
        }
    }

   
}
