/*
 * Maps each UITagType to the prefab name that UITagManager.CreateUITag appends to its prefab
 * folder and also gives the new instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UITag类型与预制体名称的对应表
/// </summary>
public class UITagTypeDefine
{
    /// <summary>
    /// Lookups index this table directly, so a type left out can't be created, and each name must
    /// match a prefab under that folder.
    /// </summary>
    public static readonly Dictionary<UITagType, string> uiTagTypeDefineDic = new Dictionary<UITagType, string>()
    {
        { UITagType.ChooseTag, "ChooseTag" },
        { UITagType.FullTag, "FullTag" },
        { UITagType.GetGoldTag, "GetGoldTag" },
        { UITagType.GetKeyTag, "GetKeyTag" },
        { UITagType.LevelTag, "LevelTag" },
        { UITagType.UpgradeTag, "UpgradeTag" },
        { UITagType.TurnTag, "TurnTag" },
        { UITagType.GuideEditPointTag, "GuideEditPointTag" },
        { UITagType.CanGetGoldTag, "CanGetGoldTag" },
        { UITagType.CanGetCupTag, "CanGetCupTag" },
        { UITagType.AddGoldTag, "AddGoldTag" },
        { UITagType.AddStoneTag, "AddStoneTag" },
        { UITagType.IceAttackTag, "IceAttackTag" },
        { UITagType.LifeAttackTag, "LifeAttackTag" },
        { UITagType.LifeHealTag, "LifeHealTag" },
        { UITagType.LifeReduceTag, "LifeReduceTag" },
        { UITagType.ArrowTag, "ArrowTag" },
    };
}
