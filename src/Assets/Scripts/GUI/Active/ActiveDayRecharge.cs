/*
 * Drives the daily recharge panel. setObj finds the widgets and binds the title-icon click, and
 * RefreshContent must run after it. RefreshContent fills the grid with every TTailyRecharge entry,
 * requests the banner texture, and sets the box icons from ActivityModel.CanGetDrBox. Clicking the
 * title icon sends the box request, and the model's callback switches the icons to the
 * already-opened state. TActivityBtnState only pairs an index and an on/off flag with an activity
 * summary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
//每日充值-每日豪华礼包
public class ActiveEveryDayRechargeView : AItemBase
{
    //UI type
    private GameObject title_icon;
    private UILabel lb_tips;
    private GameObject openIcon;
    private GameObject closeIcon;
    private UIActionGridGroup<ActiveEveryDayRechargeItem> itemGroup;
    private UITexture texture;

    /// <summary>-------------------------------  UI control --------------------------------  </summary>

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        title_icon = UIUtility.Control("title_icon", m_gameobj);
        lb_tips = UIUtility.GetComponent<UILabel>(this.Trans, "Label_tip");
          texture = UIUtility.GetComponent<UITexture>(this.Trans, "bg");
        
        itemGroup = new UIActionGridGroup<ActiveEveryDayRechargeItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
        // openIcon and closeIcon are searched under title_icon, so title_icon has to be resolved
        // before these lookups.
        openIcon = UIUtility.Control("iconOpen", title_icon);
        closeIcon = UIUtility.Control("icon", title_icon);
        title_icon.BindClickEvent(OnClick, false);
    }
    public void RefreshContent(System.Action callback = null)
    {
        string desString = "active_daily_Buy_bar.jpg";
        // The loader calls refreshTexture when the image arrives, so the banner may appear after
        // the rest of this method has finished.
        TextrueLoadMgr.GetInstance().GetTextureByName(desString, refreshTexture);
       
        // The grid receives a new list holding the manager's entries rather than the manager's own
        // collection object.
        List<TTailyRecharge> list = new List<TTailyRecharge>();
        list.AddRange(TTailyRechargeManager.Instance.GetAllItem());
        itemGroup.DefaultRefresh(list, 0);
        RefreshLabel();
        CanOpenBox(Singleton<ActivityModel>.Instance.CanGetDrBox);
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }


    private void refreshTexture(Texture2D tex)
    {
        texture.mainTexture = tex;
    }


    /// <summary>-------------------------------  UI Logic --------------------------------  </summary>
    void CanOpenBox(bool can)
    {
        // The flag is inverted on purpose: a claimable box (can == true) shows closeIcon, and a
        // claimed or unavailable one shows openIcon.
        openIcon.SetActive(!can);
        closeIcon.SetActive(can);
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(title_icon))
        {
            // The icons switch to the opened state only when the model invokes this callback, not
            // at the moment of the click.
            Singleton<ActivityModel>.Instance.sendGetDrRechargeBox(() =>
            {
                CanOpenBox(false);
            });
            return;
        }
    }

    public override void RefreshLabel()
    {
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("温馨提示:本页面购买不计入首充活动"));
        // The tip text is set even when the grid is empty; the early return only skips refreshing
        // each item's labels.
        if (itemGroup == null || itemGroup.CurList.Count <= 0)
            return;
        for (int i = 0; i < itemGroup.CurList.Count; i++)
        {
            itemGroup.CurList[i].RefreshLabel();
        }
    }
}


public class TActivityBtnState
{
    public int index;
    /// <summary>
    /// true active,false inactive
    /// </summary>
    public bool state;
    public TActivitySummary summary;

    public TActivityBtnState()
    { }
}
