/*
 * Shows an element's upgrade gold cost and whether it can be upgraded. When it cannot, a reason is
 * shown and actionType is set as a code for callers. 301 means a totem below max level needs the
 * door raised, 303 means another unit needs the totem raised, and 0 covers every other case.
 */
using UnityEngine;

public class UpgradeLimitItem : AItemBase
{
    UILabel Label_CostGold;
    public UILabel Label_Limit;
    UILabel Label_Bk;

    UIActiveObj ActObj_CanUpgrade;
    public int actionType;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_CostGold = UIUtility.GetComponent<UILabel>(Trans, "Label_CostGold");
        Label_Limit = UIUtility.GetComponent<UILabel>(Trans, "Label_Limit");
        Label_Bk = UIUtility.GetComponent<UILabel>(Trans, "Label_Bk");
        ActObj_CanUpgrade = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_CanUpgrade");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        ElementDataInfo info = data as ElementDataInfo;

        UIUtility.Safe_NGUI(ref Label_CostGold, Utils.GetNumToStr(info.GetUpgradeCostGold()) + string.Empty);
        ActObj_CanUpgrade.value = info.CanUpgrade;
        Label_Limit.gameObject.SetActive(!info.CanUpgrade);
        // Reset on every refresh so a code from a previous element never carries over.
        actionType = 0;
        if (info.CanUpgrade)
        {
            //elementinfo有默认值，有可能点击宝箱一直是灰色，是因为elementinfo没有更新
            UIUtility.Safe_NGUI(ref Label_Bk, StrUtil.GetText("升级"));
        }
        else
        {
            UIUtility.Safe_NGUI(ref Label_Bk, StrUtil.GetText("限制"));
            if (info.type == UnitType.Totem)
            {
                // A totem needs the door one level above its current level: door 4 shows "5".
                UIUtility.Safe_NGUI(ref Label_Limit, info.IsMaxLevel ? StrUtil.GetText("已经达到最高等级") : (StrUtil.GetText("请先升级大门至{0}级", Singleton<ElementModel>.Instance.DoorLevel + 1)));
                if (!info.IsMaxLevel)
                {
                    actionType = 301;
                }
            }
            else
            {
                // Other units need the totem level that CityInterface.GetNeedTotem returns for the
                // unit's current level.
                UIUtility.Safe_NGUI(ref Label_Limit, info.IsMaxLevel ? StrUtil.GetText("已经达到最高等级") : (StrUtil.GetText("请先升级图腾至{0}级", CityInterface.GetNeedTotem(info.Level))));
                if (!info.IsMaxLevel)
                {
                    actionType = 303;
                }
            }
        }
    }
}
