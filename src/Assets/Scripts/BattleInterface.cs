/*
 * Static helpers for starting a matchmaking search, giving up a battle and switching to the view
 * that replays a solution. NormalSearchOpponet checks gold and then hands off to OnRequestSearch,
 * either directly or as the continuation of a purchase tip. OnRequestSearch uses the shared
 * WaitSearch flag and timeflag timer so that only one search request is pending at a time.
 * SeeSolution stores the steps in othersStep before changing mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleInterface
{
    public static bool WaitSearch = false;
    public static System.Action GuideCall = null;
    private static int timeflag = 0;
    public static void NormalSearchOpponet()
    {
        // The search cost is read from a setting indexed by the current map level.
        int stone = CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, UserModel.Instance.MapLevel);
        // If the cost exceeds gold capacity, the player could never hold enough gold, so the
        // search stops here.
        if (ElementModel.Instance.GoldCapacity < stone)
        {
            DebugManager.AlertMsg("请先升级宝箱，提升金币最大储量", true);
            HomeMode.instant.CreatArrowTag(302);
            return;
        }

        // Example: a cost of 500 with 200 grow gold and 100 system gold opens a tip for the
        // missing 200, passing OnRequestSearch as its continuation.
        if (stone > UserModel.Instance.GrowGold + UserModel.Instance.SystemGold)
        {
            NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("寻找对手"), StrUtil.GetText("购买所缺少的资源:") + "\n"
                + StrUtil.GetText("金矿(喵石生产机)等级越高，购买越便宜!"), OnRequestSearch, null, LackResType.Gold, stone - UserModel.Instance.GrowGold - UserModel.Instance.SystemGold);
        }
        else
        {
            OnRequestSearch();
        }

    }

    public static void OnRequestSearch()
    {
        // Repeated calls are ignored while a request is pending.
        if (WaitSearch)
        {
            return;
        }

        WaitSearch = true;
        // The old timer is removed first so that timeflag only ever refers to the latest timer.
        TimeUtil.removeTime(timeflag);
        // After 0.5 seconds the flag clears even without a reply, which allows another attempt.
        timeflag = TimeUtil.addDelayTime(0.5f
            , () =>
            {
                WaitSearch = false;
                TimeUtil.removeTime(timeflag);
            });
        DataManager.instant.isBackAttack = false;
        PlayerModel.Instance.Attack_Type = AttackType.Match;
        NetMsgControl.Instance.RequestSearchOpponent(1, 0, () =>
        {
            WaitSearch = false;
            TimeUtil.removeTime(timeflag);
            if (GuideModel.Instance.showGuide)
            {
                if (GuideCall != null)
                {
                    GuideCall();
                    // GuideCall is cleared after it runs, so each assignment fires at most once.
                    GuideCall = null;
                }

            }
            else
            {
                DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
            }

            UIMgr.Instance.CloseUI(UIPanelName.NewSearchView);
            UIMgr.Instance.CloseUI(UIPanelName.NewAttackView);
        }
        , null, true);
    }

    public static void RequestGiveup(System.Action callback = null)
    {
        DataManager.instant.currentStarLevel = 0;

        PlayerModel.Instance.RequestBattleResult(callback);
    }
    public static List<int> othersStep { get; private set; }
    public static void SeeSolution(List<int> stepList)
    {
        UIMgr.Instance.CloseUI(UIPanelName.NewAttackingView);
        NewSolutionView.FromTo = 2;
        if (AttackMode.attackType == AttackType1.PVP)
        {
            NewSolutionView.UserName = PlayerModel.Instance.Name;
            NewSolutionView.ID = PlayerModel.Instance.Id + string.Empty;
        }

        // The list is copied, so later changes to the caller's list do not alter othersStep.
        othersStep = new List<int>(stepList);

        DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);

    }
    public static void OnClickGiveUpBattle()
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            if (PlayerModel.Instance.Attack_Type == AttackType.DirectMatch)
            {
                UIMgr.Instance.ShowUI(UIPanelName.NewGiveUpView);
                NewGiveUpView.Instance.Refrush(0, 2);
            }
            else
            {
                // This requires rewardList to contain at least one entry.
                int cup = PlayerModel.Instance.PlayerInfo.rewardList[0].cup;
                UIMgr.Instance.ShowUI(UIPanelName.NewGiveUpView);
                NewGiveUpView.Instance.Refrush(cup, 1);
            }
        }
        else
        {
            UIMgr.Instance.ShowUI(UIPanelName.NewGiveUpView);
            NewGiveUpView.Instance.Refrush(0, 2);
        }
    }
}
