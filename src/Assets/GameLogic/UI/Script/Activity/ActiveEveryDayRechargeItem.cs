/*
 * Shows one daily-recharge offer. setObj caches the widgets, binds the buy button and the root,
 * and blanks the labels. Refresh stores the TTailyRecharge row. RefreshContent then sets the icon
 * and picks the buy or done button from the ActivityModel state, and showDesc builds the reward
 * list and the formatted description. Clicking the root shows that reward list in a panel, and the
 * buy button starts a store payment.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ActiveEveryDayRechargeItem : AItemBase {
    private UISprite icon;

    private UISprite btn_active;

    private GameObject btn_Buy;

    private GameObject btn_done;

    private UILabel Label_title;

    private UILabel Label_desc;

    private UILabel Label_buy;

    private UILabel Label_leftTime;

    private UILabel lb_done;

    public TTailyRecharge tRecharge;

    /// <summary>
    /// Filled by showDesc and read by showReward; cleared at the start of each showDesc so rewards
    /// do not pile up across refreshes.
    /// </summary>
    private List<ShowItemInfo> rewardList;

    private ShowItemInfo meowInfo;

    private string desc;

    public override void setObj(GameObject obj) {
        base.setObj(obj);

        icon = UIUtility.GetComponent<UISprite>(Trans, "icon");
        Label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_title");
        Label_desc = UIUtility.GetComponent<UILabel>(Trans, "Label_desc");
        Label_buy = UIUtility.GetComponent<UILabel>(Trans, "Label_buy");
        Label_leftTime = UIUtility.GetComponent<UILabel>(Trans, "Label_leftTime");

        btn_Buy = UIUtility.Control("btn_Buy", m_gameobj);
        btn_done = UIUtility.Control("btn_done", m_gameobj);
        lb_done = UIUtility.GetComponent<UILabel>(btn_done.transform, "Label_done");

        rewardList = new List<ShowItemInfo>();

        UIUtility.BindClickEvent(btn_Buy, OnClick);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        ClearLabel();
    }

    public override void Refresh<T>(T data) {
        base.Refresh(data);
        tRecharge = ((object) data) as TTailyRecharge;
        RefreshContent();
        // The done label's text is set after RefreshContent, so it is set even when RefreshContent
        // returns early.
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("已领取"));
    }

    public void RefreshContent() {
        UIUtility.Safe_NGUI(ref icon, tRecharge.picturePreset);
        desc = tRecharge.desc;

        meowInfo = new ShowItemInfo();

        ActivityStateBean info = Singleton <ActivityModel> .Instance.getDrCharge(tRecharge.ID);
        // With no state for this ID, the buttons, description and title keep their previous
        // content.
        if (info == null) return;

        // State 2 shows the done button; any other state shows the buy button.
        btn_Buy.SetActive(info.state != 2);
        btn_done.SetActive(info.state == 2);

        UIUtility.Snap_Sprite(icon, 1f, false);
        showDesc();
        RefreshLabel();
    }

    /// <summary>
    /// The string is type_id_num_flag; a flag of "1" makes num a percentage of the account
    /// capacity, rounded up, e.g. capacity 250 and num 33 give 82.5, so 83.
    /// </summary>
    public int getValueByMeow(string meow) {
        string[] splits = meow.Split('_');
        int id = int.Parse(splits[0]);
        int num = int.Parse(splits[2]);
        bool isRate = splits[3] == "1";
        AccountType line = GameConst.Currency.GetAccountType((GoodsType) id);
        int maxNum = Singleton<UserModel>.Instance.GetAccountTypeCapcity(line);
        if (isRate) {
            maxNum = Mathf.CeilToInt((maxNum * num * 1f) / 100f);
        }
        return maxNum;
    }

    /// <summary>
    /// Returns while a payment is already running; records this offer's ID in ActivityModel before
    /// paying, and picks the iOS or Google product id by platform.
    /// </summary>
    public void GotoBuy() {
        if (DataManager.instant.IsInPayment) {
            return;
        }
        Singleton <ActivityModel> .Instance.CurDrBuyID = tRecharge.ID;
        string pid = GameManager.instance.IsIOS ? tRecharge.iospay : tRecharge.googlepay;
        LoginServerTest.Instance.Pay(3, tRecharge.buyTypePar.ToString(), tRecharge.rechargeHints, tRecharge.ID.ToString(), pid, null);
    }

    public void showDesc() {
        DebugManager.Log("显示奖励", DebugManager.DEBUG_TYPE.LOG);
        List<TypeAndValue> all = GameConst.getTypeAndMaxValueByData(tRecharge.contain);
        // One slot per placeholder found in desc, so rewards beyond that count still reach
        // rewardList but not the text.
        string[] para = new string[GetParaCount()];
        rewardList.Clear();
        for (int i = 0; i < all.Count; i++) {
            ShowItemInfo info = new ShowItemInfo();
            info.itemType = all[i].type;
            info.itemId = all[i].id;
            info.itemNum = all[i].minValue;
            info.isPercentage = 0;
            rewardList.Add(info);
            int num = all[i].minValue;
            // Types 9 and 8 are shown divided by 60 with integer division, e.g. 180 gives 3 and 90
            // gives 1; rewardList keeps the undivided amount.
            if (all[i].type == 9 || all[i].type == 8) {
                num = all[i].minValue / 60;
            }
            if (i < para.Length) {
                para[i] = num.ToString();
            }
        }

        // Entries are separated by '|' and fields by '_'; entries with fewer than four fields are
        // skipped. Each valid entry writes para[2], so the last one wins and replaces any base
        // reward in that slot.
        if (!string.IsNullOrEmpty(tRecharge.meowStone)) {
            string[] meowList = tRecharge.meowStone.Split('|');
            for (int i = 0; i < meowList.Length; i++) {
                string[] splits = meowList[i].Split('_');
                if (splits.Length > 3) {
                    ShowItemInfo info = new ShowItemInfo();
                    info.itemType = int.Parse(splits[0]);
                    info.itemId = int.Parse(splits[1]);
                    int num = int.Parse(splits[2]);
                    bool isRate = splits[3] == "1";
                    AccountType line = GameConst.Currency.GetAccountType((GoodsType) info.itemType);
                    int maxNum = Singleton<UserModel>.Instance.GetAccountTypeCapcity(line);
                    info.itemNum = num;
                    if (isRate) {
                        info.itemNum = Mathf.CeilToInt((maxNum * num * 1f) / 100f);
                    }
                    rewardList.Add(info);
                    if (para.Length > 2) {
                        para[2] = info.itemNum.ToString();
                    }
                }
            }
        }
        desc = StrUtil.GetText(tRecharge.desc, para);
        UIUtility.Safe_NGUI(ref Label_desc, desc);
    }

    private void showReward() {
        Singleton <UIMgr> .Instance.ShowRewardPanel(RewardFrom.Show, rewardList, 0f, null);
    }

    /// <summary>
    /// Counts only single-digit placeholders such as {0}; {10} is not matched, and a repeated {0}
    /// counts twice.
    /// </summary>
    private int GetParaCount() {
        Regex regex = new Regex("[{][0-9][}]");
        MatchCollection collect = regex.Matches(tRecharge.desc);
        return collect.Count;
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        if (!CanClick()) {
            return;
        }
        if (obj.Equals(btn_Buy)) {
            GotoBuy();
        } else if (obj.Equals(m_gameobj)) {
            showReward();
        }
    }

    /// <summary>
    /// Blanks the labels so no prefab text shows before the first Refresh.
    /// </summary>
    private void ClearLabel() {
        this.Label_title.text = string.Empty;
        this.Label_buy.text = string.Empty;
        this.Label_desc.text = string.Empty;
        this.Label_leftTime.text = string.Empty;
    }

    public override void RefreshLabel() {
        UIUtility.Safe_NGUI(ref Label_title, StrUtil.GetText(tRecharge.name));
        UIUtility.Safe_NGUI(ref Label_buy, StrUtil.GetText("￥{0}", tRecharge.buyTypePar));
        UIUtility.Safe_NGUI(ref Label_leftTime, StrUtil.GetText("每日限购1次"));
    }
}
