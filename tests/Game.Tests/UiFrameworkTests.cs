using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiFrameworkTests
{
    [Fact]
    public void GuestLoginTipShowsItsTextsAndItsButtonReachesOnClick()
    {
        PlayerLoop.Reset();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        LoginTipsView view = LoginTipsView.Instance;
        bool sure = false;

        // as UULogin opens it
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LoginTipsView, panel => LoginTipsView.Instance.RefrshContent(() => sure = true));

        Assert.True(view.IsOpen);
        Assert.Equal(root.transform, view.Trans.parent);
        Assert.Equal("游客登录提醒", UIUtility.GetComponent<UILabel>(view.Trans, "label_title").text);
        Assert.Equal("继续登录", UIUtility.GetComponent<UILabel>(view.Trans, "Label_sure").text);
        Assert.Equal("取消", UIUtility.GetComponent<UILabel>(view.Trans, "Label_cancel").text);

        PlayerLoop.Step(0.1f);
        UIUtility.Control("Button_sure", view.m_gameobj).SendMessage("OnClick");
        Assert.True(sure);
        Assert.False(view.IsOpen);
    }

    [Fact]
    public void SelectGroupBuildsAnItemPerRowAndSelectsTheClickedOne()
    {
        PlayerLoop.Reset();
        GameObject grid = new GameObject("grid");
        grid.AddComponent<UIGrid>();
        GameObject template = new GameObject("item");
        template.AddComponent<BoxCollider>();
        template.transform.SetParent(grid.transform);
        new GameObject("icon").AddComponent<UISprite>().transform.SetParent(template.transform);
        new GameObject("choose").transform.SetParent(template.transform);

        UISelectGridGroup<UnionHeadItem> group = new UISelectGridGroup<UnionHeadItem>();
        group.setObj(grid, SortUtility.SortByNameUp);
        List<TGuildPhoto> photos = new List<TGuildPhoto>
        {
            new TGuildPhoto { id = 1, picturePreset = "union_icon1" },
            new TGuildPhoto { id = 2, picturePreset = "union_icon2" },
            new TGuildPhoto { id = 3, picturePreset = "union_icon3" },
        };
        UnionHeadItem clicked = null;
        group.DefaultRefresh(photos, (item, photo) => item.callBack = one => clicked = one);

        Assert.False(template.activeSelf);
        Assert.Equal(new[] { "union_icon1", "union_icon2", "union_icon3" },
            group.CurList.ConvertAll(item => UIUtility.GetComponent<UISprite>(item.Trans, "icon").spriteName));
        Assert.Equal(new[] { 0f, 200f, 400f }, group.CurList.ConvertAll(item => item.Trans.localPosition.x));

        group.CurList[1].m_gameobj.SendMessage("OnClick");
        Assert.Same(group.CurList[1], clicked);
        group.setSelectItem(clicked);
        Assert.Equal(1, group.getSelectIdx);
        Assert.Equal(new[] { false, true, false }, group.CurList.ConvertAll(item => UIUtility.Control("choose", item.m_gameobj).activeSelf));

        group.DefaultRefresh(photos.GetRange(0, 2));
        Assert.Equal(new[] { true, true, false }, group.CurList.ConvertAll(item => item.IsActive));
    }
}
