/*
 * A selectable activity tab button. setObj finds its child labels, the tag sprite, the selected
 * and unselected button states and a red dot, so it must run before Refresh. Refresh takes a
 * TActivityBtnState, copies its summary ID, fills in the name and an optional corner tag, and
 * updates the red dot. InSelect and NoSelect swap which button state is visible. A click on the
 * item's own object hands the item to callBack.
 */
using System;
using UnityEngine;

public class ActiveBtnItem : ASelectItemBase
{
    UILabel Label_active;
    UILabel Label_unactive;
    GameObject btn_active;
    GameObject btn_unactive;
    GameObject RedPt;

    UISprite active_tag;
    UILabel lb_tag;

    public System.Action<int> OnButtonClick;
    /// <summary>
    /// Receives this item when it is clicked, unless ActiveID is -1.
    /// </summary>
    public System.Action<ActiveBtnItem> callBack;

    public int ActiveID;
    public ActivePageType Page;
    public TActivityBtnState tActiveBtns;

    bool IsSelect = false;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_active = UIUtility.GetComponent<UILabel>(Trans, "Label_active");
        Label_unactive = UIUtility.GetComponent<UILabel>(Trans, "Label_unactive");

        active_tag = UIUtility.GetComponent<UISprite>(Trans, "active_tag");
        // The tag text label is looked up under active_tag, so active_tag must be found before
        // this line runs.
        lb_tag = UIUtility.GetComponent<UILabel>(active_tag.transform, "Label");

        btn_active = UIUtility.Control("btn_active", m_gameobj);
        btn_unactive = UIUtility.Control("btn_unactive", m_gameobj);
        RedPt = UIUtility.Control("RedPt", m_gameobj);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick, false);
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        // Expects data to be a TActivityBtnState, because every later step reads its summary.
        tActiveBtns = data as TActivityBtnState;

        ActiveID = tActiveBtns.summary.ID;

        // Page is the same summary ID cast to ActivePageType, so activity IDs and enum values must
        // line up.
        Page = (ActivePageType)tActiveBtns.summary.ID;
        RefreshLabel();

        // A summary label of 1 or 2 gives a sprite name and shows the tag. Any other value gives
        // an empty name, which hides the tag.
        string tagBuyId = getTagBuyId(tActiveBtns.summary.label);
        UIUtility.Safe_NGUI(ref active_tag, tagBuyId);
        active_tag.gameObject.SetActive(!string.IsNullOrEmpty(tagBuyId));
        UIUtility.Safe_NGUI(ref lb_tag, getNameBuyId(tActiveBtns.summary.label));

        RefreshRedPt();
    }

    public void RefreshRedPt() {
        if (tActiveBtns == null || RedPt == null)
            return;

        switch (ActiveID)
        {
            default:
                // The red point key is the activity ID times 1000; for example, ID 3 checks
                // RedPointType 3000.
                RedPt.SetActive(RedPointModel.Instance.IsShowRedPt((RedPointType)(ActiveID*1000),-1));
                break;
        }

    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_active, StrUtil.GetText(tActiveBtns.summary.name));
        UIUtility.Safe_NGUI(ref Label_unactive, StrUtil.GetText(tActiveBtns.summary.name));
    }

    /// <summary>
    /// Maps a summary label to the tag sprite name. Both 0 and unknown values map to an empty
    /// string.
    /// </summary>
    string getTagBuyId(int id) {
        switch (id)
        {
            case 0:
                return string.Empty;
            case 1:
                return "active_superValue_icon"; 
            case 2:
                return "active_recommend_icon"; 
        }
        return string.Empty;
    }
    /// <summary>
    /// Uses the same label mapping as getTagBuyId, but returns localized tag text through
    /// StrUtil.GetText.
    /// </summary>
    string getNameBuyId(int id) {
        switch (id)
        {
            case 0:
                return string.Empty;
            case 1:
                return StrUtil.GetText("超值");
            case 2:
                return StrUtil.GetText("推荐");
        }

        return string.Empty;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        // Only clicks on the item's root object count; a click reported for any other object is
        // ignored.
        if (obj.Equals(m_gameobj) && callBack != null)
        {
            if (ActiveID != -1)
                callBack(this);
        }
    }

    public override void InSelect()
    {
        base.InSelect();

        // Selecting shows btn_active and hides btn_unactive. NoSelect does the reverse, and
        // IsSelect mirrors the current state.
        btn_active.SetActive(true);
        btn_unactive.SetActive(false);

        IsSelect = true;
    }

    public override void NoSelect()
    {
        base.NoSelect();

        btn_active.SetActive(false);
        btn_unactive.SetActive(true);

        IsSelect = false;
    }

}
