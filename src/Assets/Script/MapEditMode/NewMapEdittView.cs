/*
 * Lineup editing panel. Return goes back to home mode; Save stores the level-up layout, sets the
 * static editmapreturn flag and switches to check mode. Refresh recounts the guard units on the
 * field and sums their per-step damage. It then compares the count with a limit taken from
 * number-setting type 31 for the current level.
 */
using UnityEngine;

/// <summary>
/// 换地图、基地升级时的布阵界面:统计场上守卫数量和竞技场上限
/// </summary>
public class NewMapEdittView : APanelBase
{
    //从这里进入检测,检测后返回这里
    public static bool editmapreturn;
    public static NewMapEditMode subMode;

    GameObject ReturnBtn;
    GameObject SaveBtn;
    UILabel stepDamage;
    UILabel LimitLabel;

    public static NewMapEdittView Instance { get { return Singleton<NewMapEdittView>.Instance; } }

    public NewMapEdittView()
    {
        IsFirstOrder = true;
    }

    public bool Limit { get; private set; }

    public override void Init()
    {
        base.Init();
        ReturnBtn = Control("ReturnBtn");
        SaveBtn = Control("SaveBtn");
        stepDamage = GetComponent<UILabel>("Label_DamagePerStep");
        LimitLabel = GetComponent<UILabel>("LimitLabel");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshStepDamage();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(ReturnBtn))
        {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        }
        else if (obj.Equals(SaveBtn))
        {
            Singleton<MapModel>.Instance.SaveLevelUpLayout();
            // Set before the mode switch, so the flag is already true while that switch runs.
            editmapreturn = true;
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        }
    }

    //场上守卫每步伤害,是否达到上限(表类型31)
    public void RefreshStepDamage()
    {
        int damage = 0;
        int count = 0;
        foreach (UnitsData data in DataManager.instant.currentUnitsData.Values)
        {
            // Types 201 to 299 count as guards; both bounds are exclusive.
            if (data.type > 200 && data.type < 300)
            {
                damage += Singleton<MapModel>.Instance.GetDamageOfSkinAndLevel(data.level, data.useSkin, "3", 1);
                count++;
            }
        }
        int level = Singleton<UserModel>.Instance.MapLevel;
        if (subMode == NewMapEditMode.LevelUp)
        {
            // In level-up mode the level comes from cups, capped by constant row 40. For example,
            // 1200 cups gives 1200/500+1 = 3, unless the cap is lower.
            level = Mathf.Min(Singleton<UserModel>.Instance.Cup / 500 + 1, int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(40, true).value));
        }
        int limit = 0;
        Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(31).ForEach(x =>
        {
            if (x.count == level)
            {
                // If several rows match, the last one wins. If none matches, limit stays 0 and
                // Limit becomes true.
                limit = int.Parse(x.consume);
            }
        });
        Limit = count >= limit;
        // Integer division, so a damage total of 257 shows 25.
        UIUtility.Safe_NGUI(ref stepDamage, damage / 10);
        UIUtility.Safe_NGUI(ref LimitLabel, StrUtil.GetText("已上阵守卫数:") + count + "/" + limit);
    }
}
