using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void RenameSendsTheTypedNameAndShowsTheNameTheServerGaveBack()
    {
        PlayerLoop.Reset();
        new GameObject("GameManager").AddComponent<GameManager>();
        PlayerLoop.Step(0.1f);
        GameServer server = GameTest.StartChannel();
        CG_Rename_Msg sent = null;
        server.handlers[13097] = (reader, replies) =>
        {
            sent = new CG_Rename_Msg();
            sent.Read(reader);
            replies.Add(GameServer.Reply(13098, new GC_Rename_Msg { name = sent.name, renameCount = 1 }.Write));
        };
        Singleton<UserModel>.Instance.OnRetParseRoleMsg(new GC_Loading_Role_Msg { uid = 11, name = "Tom" });
        // the game server took the login
        GameManager.instance.StartHeart();
        try
        {
            // PersonMsg's rename button
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.Rename);
            UIInput input = UIUtility.GetComponent<UIInput>(NewRenameView.Instance.Trans, "Input_Name");
            Assert.Equal("Tom", input.value);
            input.value = " Kitty ";
            PlayerLoop.Step(0.1f);
            UIUtility.Control("Button_sure", NewRenameView.Instance.m_gameobj).SendMessage("OnClick");
            for (int i = 0; i < 500 && NewRenameView.Instance.IsOpen; i++)
            {
                PlayerLoop.Step(0.02f);
                Thread.Sleep(10);
            }
        }
        finally
        {
            server.Stop();
        }

        Assert.Equal("Kitty", sent.name);
        Assert.False(NewRenameView.Instance.IsOpen);
        Assert.Equal(("Kitty", 1), (Singleton<UserModel>.Instance.Name, Singleton<UserModel>.Instance.ReNameCount));
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.Rename);
        Assert.Equal("Kitty", UIUtility.GetComponent<UIInput>(NewRenameView.Instance.Trans, "Input_Name").value);
    }

    [Fact]
    public void RewardPopUpListsTheRewardsItIsGivenAndClosesOnSure()
    {
        PlayerLoop.Reset();
        new GameObject("UI Root").AddComponent<UIRoot>();
        List<RewardData> rewards = new List<RewardData>();
        foreach (GoodsType type in new[] { GoodsType.DIAMOND, GoodsType.GROWUPGOLD })
        {
            RewardData reward = new RewardData();
            reward.SetRewardData((int)type, 0, type == GoodsType.DIAMOND ? 50 : 300, 0);
            rewards.Add(reward);
        }
        bool closed = false;

        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, rewards, 0, () => closed = true);

        GameObject panel = GetRewardView.Instance.m_gameobj;
        List<string> shown = new List<string>();
        foreach (Transform item in UIUtility.Control("grid", panel).transform)
        {
            if (item.gameObject.activeSelf)
            {
                shown.Add(UIUtility.GetComponent<UISprite>(item, "item_icon").spriteName + " " + UIUtility.GetComponent<UILabel>(item, "item_label").text);
            }
        }
        Assert.Equal(new[] { "common_diamond_icon +50", "common_gold_icon +300" }, shown);
        Assert.False(GetRewardTwoView.Instance.IsOpen);

        PlayerLoop.Step(0.1f);
        UIUtility.Control("Button_sure", panel).SendMessage("OnClick");
        Assert.True(closed);
        Assert.False(GetRewardView.Instance.IsOpen);
    }

}
