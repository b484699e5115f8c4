using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PanelTests
{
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
