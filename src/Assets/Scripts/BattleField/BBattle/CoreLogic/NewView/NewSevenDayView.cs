/*
 * Builds a day-by-day reward panel from ActivityModel state. SevenDayPage loads its background and
 * fetches every TActivitySevenDays record. It hands them to a grid group, which refreshes one
 * SevenDayItem per record. Each item parses its prop string into reward entries, shows one or two
 * icons with an amount, and marks days as done by comparing its ID with the model's current day
 * and claim flag. The claim button asks ActivityModel for the current day's reward, and the
 * completion callback re-runs RefreshContent so the flag, cells and labels are redrawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

#region item
public class SevenDayItem : AItemBase
{
    UILabel Label_dayNum;
    UILabel Label_Num;
    UISprite item1_icon;
    UISprite item2_icon;
    GameObject sprite_done;
    GameObject item1_mask;
    UITable table;
    GameObject CurEffect;

    /// <summary>
    /// Record for this cell; its ID is also copied into idx for the day label and the current-day
    /// check.
    /// </summary>
    TActivitySevenDays info;
    /// <summary>
    /// Entry whose amount RefreshLabel shows in Label_Num.
    /// </summary>
    TypeAndValue curItemData;

    int idx;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_dayNum = UIUtility.GetComponent<UILabel>(Trans, "Label_dayNum");
        item1_icon = UIUtility.GetComponent<UISprite>(Trans, "item1_icon");
        table = UIUtility.GetComponent<UITable>(Trans, "table");

        Label_Num = UIUtility.GetComponent<UILabel>(Trans, "Label_desc");
        item2_icon = UIUtility.GetComponent<UISprite>(Trans, "item2_icon");

        sprite_done = UIUtility.Control("sprite_done", m_gameobj);
        item1_mask = UIUtility.Control("item1_mask", m_gameobj);
        CurEffect = UIUtility.Control("CurEffect", m_gameobj);

    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // Data must be a TActivitySevenDays, otherwise info is null and reading info.ID throws.
        info = data as TActivitySevenDays;
        idx = info.ID;

        var items = GameConst.getTypeAndValueByStr(info.prop);

        // One entry goes into item1_icon. With two entries, the GOLD entry takes item1_icon and
        // the other takes item2_icon and supplies the amount. Any other count leaves the icons and
        // curItemData as they were.
        if (items.Count == 1)
        {
            var iteminfo = items[0];
            bool rate = iteminfo.isRate;
            string icon = GameConst.Currency.getIconNameByType(iteminfo.type);

            UIUtility.Safe_NGUI<UISprite>(ref item1_icon, icon);
            UIUtility.Snap_Sprite(item1_icon, 0.8f);

            curItemData = iteminfo;
        }
        else if (items.Count == 2)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var iteminfo = items[i];
                bool rate = iteminfo.isRate;
                string icon = GameConst.Currency.getIconNameByType(iteminfo.type, iteminfo.id);

                if (iteminfo.type == (int)GoodsType.GOLD)
                {
                    UIUtility.Safe_NGUI<UISprite>(ref item1_icon, icon);
                    UIUtility.Snap_Sprite(item1_icon, 1);
                }
                else
                {
                    UIUtility.Safe_NGUI<UISprite>(ref item2_icon, icon);
                    UIUtility.Snap_Sprite(item2_icon, 0.5f);
                    // If neither entry is GOLD, the later one overwrites item2_icon and
                    // curItemData.
                    curItemData = iteminfo;
                }
            }
        }

        RefreshLabel();

        item2_icon.gameObject.SetActive(items.Count > 1 ? true : false);

        int curDay = Singleton<ActivityModel>.Instance.SevenCurDay;
        // Example: current day 3 with the reward claimed marks days 1 to 3 done; if it is
        // unclaimed, only days 1 and 2 are marked.
        bool isGet = Singleton<ActivityModel>.Instance.IsGetCurSeverDayReward ? info.ID == curDay : false;
        sprite_done.SetActive(info.ID < curDay || isGet);
        item1_mask.SetActive(info.ID < curDay || isGet);

        // The highlight effect shows only on the cell for the current day.
        CurEffect.SetActive(curDay == idx);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        string day = StrUtil.GetText("第{0}天", "[FFFF00FF]" + idx + "[-]");
        UIUtility.Safe_NGUI<UILabel>(ref Label_dayNum, day);

        string value = GameConst.getValueByNum((GoodsType)curItemData.type, curItemData.value, curItemData.isRate);
        // The formatted amount has its plus signs stripped before display.
        value = value.Replace("+", string.Empty);
        UIUtility.Safe_NGUI<UILabel>(ref Label_Num, value);
    }
}
#endregion

public class SevenDayPage : AItemBase
{
    GameObject Button_Get;

    UILabel Label_get;
    UILabel Label_Time;
    UILabel Label;

    UITexture texture;
    UIGridGroup<SevenDayItem> itemGroup;

    List<TActivitySevenDays> itemDataList;

    bool isGetReward;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Button_Get = UIUtility.Control("btn_get", m_gameobj);
        Label_get = UIUtility.GetComponent<UILabel>(Trans, "Label_get");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
        Label = UIUtility.GetComponent<UILabel>(Trans, "Label");
        texture = UIUtility.GetComponent<UITexture>(Trans, "bg");

        itemGroup = new UIGridGroup<SevenDayItem>();
        // Grid children are sorted by name in ascending order.
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);

        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public void RefreshContent(Action callback = null)
    {
        TextrueLoadMgr.GetInstance().GetTextureByName("active_7sign_bg.jpg", (tex) =>
        {
            texture.mainTexture = tex;
        });

        // Cached claim flag read by getReward and RefreshCurLabel; it changes only when
        // RefreshContent runs again.
        isGetReward = Singleton<ActivityModel>.Instance.IsGetCurSeverDayReward;

        itemDataList = new List<TActivitySevenDays>();
        itemDataList.AddRange(Singleton<TActivitySevenDaysManager>.Instance.GetAllItem());

        itemGroup.DefaultRefresh(itemDataList);

        RefreshCurLabel();


        // The optional callback runs after the grid and labels have been refreshed.
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }
   

    void getReward()
    {
        // When the cached flag says the reward is already claimed, an alert is shown and the model
        // is not called.
        if (isGetReward)
        {
            DebugManager.AlertMsg("今日奖励已领取");
            return;
        }

        // On completion, RefreshContent re-reads the claim flag and redraws every cell and label.
        Singleton<ActivityModel>.Instance.GetSevenDayReward(() =>
        {
            RefreshContent();
        });
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        // Only clicks on the claim button are handled here.
        if (obj.Equals(Button_Get))
        {
            getReward();
        }
    }

    void RefreshCurLabel()
    {
        UIUtility.Safe_NGUI<UILabel>(ref Label_get,isGetReward?StrUtil.GetText("已领取"):StrUtil.GetText("领取"));
        UIUtility.Safe_NGUI<UILabel>(ref Label, StrUtil.GetText("剩余"));

        // The remaining-time text comes straight from ActivityModel.
        string time = Singleton<ActivityModel>.Instance.GetLeftTime();

        UIUtility.Safe_NGUI<UILabel>(ref Label_Time, time);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        RefreshCurLabel();

        // The grid group exists only after setObj has run, so this guard lets labels refresh
        // before then.
        if (itemGroup == null)
        {
            return;
        }

        itemGroup.RefreshLabel();
    }
}
