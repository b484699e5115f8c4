using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class PanelTests2
{
    [Fact]
    public void ForceRewardListsTheRewardsThatCameBackAndRunsOnSureOnce()
    {
        PlayerLoop.Reset();
        new GameObject("UI Root").AddComponent<UIRoot>();
        // what OnForceLayout keeps from GC_ForceSaveLayout
        NetMsgControl.rewardList = new List<ShowItemInfo>
        {
            new ShowItemInfo { itemType = (int)GoodsType.DIAMOND, itemNum = 50 },
            new ShowItemInfo { itemType = (int)GoodsType.STONE, itemNum = 300 },
        };
        int sure = 0;
        NewForceRewardView view = NewForceRewardView.Instance;

        for (int round = 0; round < 2; round++)
        {
            if (round == 0) view.OnSure += () => sure++;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ForceLayoutRewardView);
            List<string> shown = new List<string>();
            foreach (Transform item in UIUtility.Control("grid", view.m_gameobj).transform)
            {
                if (item.gameObject.activeSelf)
                {
                    shown.Add(UIUtility.GetComponent<UISprite>(item, "item_icon").spriteName + " " + UIUtility.GetComponent<UILabel>(item, "item_label").text);
                }
            }
            Assert.Equal(new[] { "common_diamond_icon +50", "common_stone_icon +300" }, shown);

            PlayerLoop.Step(0.1f);
            UIUtility.Control("Button_sure", view.m_gameobj).SendMessage("OnClick");
            Assert.False(view.IsOpen);
            Assert.Equal(1, sure);
            PlayerLoop.Step(1f);
        }
    }

    [Fact]
    public void ReportSendsTheTickedReasonsAndNoteAgainstTheSolutionsOpponent()
    {
        PlayerLoop.Reset();
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("UI Root").AddComponent<UIRoot>();
        GameServer server = GameTest.StartChannel();
        CG_Report_Msg got = null;
        server.handlers[13109] = (reader, replies) => { CG_Report_Msg msg = new CG_Report_Msg(); msg.Read(reader); got = msg; };
        Singleton<UserModel>.Instance.OnRetParseRoleMsg(new GC_Loading_Role_Msg { uid = 11 });
        Singleton<PlayerModel>.Instance._srvMsg = new GC_SearchOpponent_Msg { uid = 22 };
        Singleton<PlayerModel>.Instance.WriteInBattleID(33, 3);
        try
        {
            // NewSolutionView's report button
            Report.ReportType = 1;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ReportView);
            GameObject panel = Report.Instance.m_gameobj;
            PlayerLoop.Step(0.1f);
            UIUtility.Control("Toggle_1", panel).SendMessage("OnClick");
            UIUtility.Control("Toggle_3", panel).SendMessage("OnClick");
            UIUtility.GetComponent<UIInput>(panel.transform, "Input_Content").value = "walls everywhere";
            UIUtility.Control("Button_Commit", panel).SendMessage("OnClick");
            for (int i = 0; i < 500 && got == null; i++)
            {
                PlayerLoop.Step(0.02f);
                Thread.Sleep(10);
            }
        }
        finally
        {
            server.Stop();
        }

        Assert.Equal((1, 11L, 22L, "1,3", "walls everywhere", 33L), (got.code, got.reportedUid, got.beReportedUid, got.reportedType, got.report, got.logId));
    }

}
