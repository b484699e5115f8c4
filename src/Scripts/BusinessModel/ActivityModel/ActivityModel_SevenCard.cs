/*
 * Month and year card state. UpdateVipInfo stores the server message, derives the days left and
 * the holder and claimed flags for each card, and syncs the button and the red point. The
 * red-point methods read the stored message, so UpdateVipInfo must run before them. ReMoveVipRedPt
 * rewrites the stored bean states after a purchase or a claim.
 */
using UnityEngine;

public partial class ActivityModel
{
    public int MonthCurDay { get; set; }
    // 是月卡用户
    public bool IsMonthVip { get; set; }
    // 是年卡用户
    public bool IsYearVip { get; set; }
    // 当天是否已经领取月卡
    public bool IsGetCurMonth { get; set; }
    // 当天是否领取年卡
    public bool IsGetCurYear { get; set; }

    private GC_Show_Card_Msg vipMsg;

    // 更新Vip情况
    // 0=非Vip， 1=vip, 2=已领取
    public void UpdateVipInfo(GC_Show_Card_Msg msg)
    {
        this.vipMsg = msg;
        long time = TimeUtility.SrvTimeLastToLong(msg.endTime);
        // The value is divided as milliseconds into days and rounded up: 90,000,000 is about 1.04
        // days, giving 2.
        MonthCurDay = Mathf.CeilToInt(time / 1000f / 86400f);
        IsMonthVip = msg.beans[(int)CardVipType.Month].state > (int)VipCardStates.IsNotVipState;
        // Any state above CanGetRewardState counts as already claimed today.
        IsGetCurMonth = msg.beans[(int)CardVipType.Month].state > (int)VipCardStates.CanGetRewardState;
        IsYearVip = msg.beans[(int)CardVipType.Year].state > (int)VipCardStates.IsNotVipState;
        IsGetCurYear = msg.beans[(int)CardVipType.Year].state > (int)VipCardStates.CanGetRewardState;
        // 如果当前未领取, 激活活动活动按钮
        bool redPtState = IsMonthVip && !IsGetCurMonth || IsYearVip && !IsGetCurYear;
        SetBtnState((int)ActivityType.MonthVip, redPtState);
        RefreshMonthVipRedPt();
    }

    // 领取服务器返回
    public void GetVipReward(GC_Reward_Card_Msg msg)
    {
        // show 玩家
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, msg.rewardList, -3500f);
        // 如果当前未领取, 激活活动活动按钮
        bool redPtState = IsMonthVip && !IsGetCurMonth || IsYearVip && !IsGetCurYear;
        // This method leaves the flags unchanged, so the button state is recomputed from their
        // current values.
        SetBtnState((int)ActivityType.MonthVip, redPtState);
    }

    // 刷新月卡红点
    public void RefreshMonthVipRedPt()
    {
        // True when a held card's stored bean is exactly CanGetRewardState; && binds tighter than
        // ||, so each card is tested as one group.
        bool redPtState = IsMonthVip && vipMsg.beans != null &&
                          vipMsg.beans.Count > 0 && vipMsg.beans[(int)CardVipType.Month].state == (int)VipCardStates.CanGetRewardState ||

                              IsYearVip && vipMsg.beans != null &&
                          vipMsg.beans.Count > 0 && vipMsg.beans[(int)CardVipType.Year].state == (int)VipCardStates.CanGetRewardState;
        if (redPtState && this.CheckActiveIsOpen((int)ActivityType.MonthVip))
        {
            // This only adds the red point; ReMoveVipRedPt removes it.
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.MonthVip);
        }
    }

    // 购买或领取成功, vipType 1 月卡 2 年卡
    public void ReMoveVipRedPt(int vipType)
    {
        // Any other vipType writes nothing, but the red point is still re-evaluated below.
        if (vipType == (int)VipCardStates.MonthVipState)
        {
            // Overwriting the stored state stops the check below from seeing this card as
            // claimable.
            vipMsg.beans[(int)CardVipType.Month].state = (int)RedPointState.Read;
        }
        else if (vipType == (int)VipCardStates.YearVipState)
        {
            vipMsg.beans[(int)CardVipType.Year].state = (int)RedPointState.Read;
        }
        bool redPtState = IsMonthVip && vipMsg.beans != null &&
                 vipMsg.beans.Count > 0 && vipMsg.beans[(int)CardVipType.Month].state == (int)VipCardStates.CanGetRewardState ||

                     IsYearVip && vipMsg.beans != null &&
                 vipMsg.beans.Count > 0 && vipMsg.beans[(int)CardVipType.Year].state == (int)VipCardStates.CanGetRewardState;
        if (!redPtState)
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.MonthVip);
        }
    }
}
