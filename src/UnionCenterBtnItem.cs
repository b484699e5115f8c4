/*
 * One tab button of the union and friend center. Refresh turns a page number into a label and a
 * red-dot state, and InSelect and NoSelect swap the choose and nor objects. A click reports the
 * tab to UnionCenterView unless that page is already shown.
 */
using System;
using UnityEngine;

public class UnionCenterBtnItem : ASelectItemBase
{
    UILabel Label_btn;
    GameObject choose;
    GameObject nor;
    GameObject RedPt;

    public Action<UnionCenterBtnItem> callBack;
    public int Page;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);

        Label_btn = UIUtility.GetComponent<UILabel>(Trans, "Label_btn");
        choose = UIUtility.Control("choose", m_gameobj);
        nor = UIUtility.Control("nor", m_gameobj);
        RedPt = UIUtility.Control("RedPt", m_gameobj);

        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        var info = data as
            object;
        // data must be a boxed int page number, as in UnionCenterView's btnData; any other boxed
        // type makes the cast throw. Pages 1 and 2 are the only ones with a label and a red-dot
        // rule.
        Page = (int)info;

        UIUtility.Safe_NGUI(ref this.Label_btn, getNameBuyPage(Page));
        RefreshRedPt(Page);
    }


    /// <summary>
    /// 根据page获取ui名称
    /// </summary>
    /// <returns>The name buy page.</returns>
    /// <param name="page">Page.</param>
    private string getNameBuyPage(int page)
    {
        switch (page)
        {
            case 1:
                return StrUtil.GetText("公会");
            case 2:
                return StrUtil.GetText("好友");
            default:
                return string.Empty;
        }
    }

    private void RefreshRedPt(int page)
    {
        // The red-dot object is optional. Pages other than 1 and 2 leave its state unchanged.
        if (RedPt == null)
            return;
        switch (page)
        {
            case 1:
                RedPt.SetActive(RedPointModel.Instance.IsShowRedPt(RedPointType.UnionCheck) || RedPointModel.Instance.IsShowRedPt(RedPointType.UnionBox));
                break;
            case 2:
                RedPt.SetActive(RedPointModel.Instance.IsShowRedPt(RedPointType.Friend));
                break;
        }
    }

    public void RefreshCurPageRedPt()
    {
        // Page stays 0 until Refresh assigns it, so this does nothing on an item that was never
        // filled.
        if (Page > 0)
            RefreshRedPt(Page);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;
        if (obj.Equals(m_gameobj))
        {
            if (callBack != null && Page != -1)
            {
                // A click on the tab of the page already shown is ignored, so that page is not
                // reloaded. CurShowPage changes only after a page load succeeds.
                if (Page == UnionCenterView.Instance.CurShowPage)
                    return;
                callBack(this);
            }
        }
    }

    public override void InSelect()
    {
        base.InSelect();

        this.choose.SetActive(true);
        this.nor.SetActive(false);
    }

    public override void NoSelect()
    {
        base.NoSelect();
        this.choose.SetActive(false);
        this.nor.SetActive(true);
    }
}
