/********************************************************************
	created:	2015/8/11 14:20:37
	filename: 	UnionHeadIconView.cs
	purpose:	公会修改头像界面
*********************************************************************/
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Panel for picking the union icon. Refresh sets the panel depths and fills the grid from
/// UnionModel's icon list, then preselects the icon in use. Clicking an item shows its details and
/// its owned or in-use state. The set button sends the choice to the server; on success the model
/// is updated and the panel closes.
/// </summary>
public class UnionHeadIconView : APanelBase
{

    private UIPanel panel;
    private UIPanel headPanel;
    private UIScrollView scrollView;

    private UISprite curIcon;
    private UILabel curState;
    private UILabel curUseName;
    private UILabel curUseDesc;

    private GameObject btn_set;
    private GameObject Button_Close;

    private UILabel lb_title;
    private UILabel lb_useBtn;

    private UISelectGridGroup<UnionHeadItem> headGroup;
    /// <summary>
    /// Icon entries from UnionModel; each one becomes a UnionHeadItem in headGroup.
    /// </summary>
    private List<TGuildPhoto> headData;

    /// <summary>
    /// Icon last shown in the detail area, written by setState and sent by OnChangeIcon.
    /// </summary>
    private int curChoosePicID;
    private GuildInfo curUnionInfo;
    /// <summary>
    /// Icon id parsed from the union's pic string; setState compares against it to decide whether
    /// to show the in-use label.
    /// </summary>
    private int curUnionUseID;

    public UnionHeadIconView()
    {
        isFilm = true;
    }



    public static UnionHeadIconView Instance
    {
        get { return Singleton<UnionHeadIconView>.Instance; }
    }

    public override void Init()
    {
        base.Init();

        panel = Trans.GetComponent<UIPanel>();
        headPanel = GetComponent<UIPanel>("sv");
        scrollView = GetComponent<UIScrollView>("sv");

        btn_set = Control("btn_set");
        Button_Close = Control("Button_Close");
        curIcon = GetComponent<UISprite>("cur_icon");
        curState = GetComponent<UILabel>("Label_use");
        curUseName = GetComponent<UILabel>("Label_name");
        curUseDesc = GetComponent<UILabel>("Label_des");
        lb_title = GetComponent<UILabel>("Label_Title");
        lb_useBtn = UIUtility.GetComponent<UILabel>(btn_set.transform, "Label_set");

        headGroup = new UISelectGridGroup<UnionHeadItem>();
        headGroup.setObj(Control("grid"), (x, y) => SortUtility.SortByNameUp(x, y));

        UIUtility.BindClickEvent(btn_set, OnClick, true);
        UIUtility.BindClickEvent(Button_Close, OnClick, true);


    }

    public override void Refresh()
    {
        base.Refresh();

        // The scroll panel gets depth 27, one above the main panel's 26, so the icon grid draws
        // over the panel background.
        panel.depth = 26;
        headPanel.depth = 27;

        RefreshContent();
        RefreshLabel();
    }

    public void RefreshContent()
    {
        curUnionInfo = Singleton<UnionModel>.Instance.CurUnionInfo;

        headData = Singleton<UnionModel>.Instance.GetUnionIconList();

        // Each refresh rebinds every item's callBack to OnItemButtonClick, so clicks on reused
        // items also reach this view.
        headGroup.DefaultRefresh(headData, (item,value) =>
        {
            item.callBack = OnItemButtonClick;
        });
        scrollView.ResetPosition();

        // With no picture set, the first grid item is selected and shown. This needs the icon list
        // to contain at least one entry.
        if (string.IsNullOrEmpty(curUnionInfo.pic))
        {
            OnItemButtonClick(headGroup.CurList[0]);
        }
        else
        {
            // int.TryParse sets curUnionUseID to 0 when pic is not a number. The grid item whose
            // id matches the model's current icon is then highlighted; Find returns null if no
            // item matches.
            int.TryParse(curUnionInfo.pic,out curUnionUseID);
            RefreshCurUseInfo(curUnionUseID);
            UnionHeadItem item = headGroup.CurList.Find(t => t.ItemInfo.id == Singleton<UnionModel>.Instance.GetCurUnionIconInfo().id);
            headGroup.setSelectItem(item);
        }
    }

    /// <summary>
    /// Looks the id up in UnionModel and shows that entry's name, description and picture.
    /// </summary>
    public void RefreshCurUseInfo(int iconID)
    {
        TGuildPhoto tItem = Singleton<UnionModel>.Instance.GetUnionIconByID(iconID);
        RefreshCurUseInfo(tItem);
    }

    public void RefreshCurUseInfo(TGuildPhoto info)
    {
        UIUtility.Safe_NGUI<UILabel>(ref curUseDesc, StrUtil.GetText(info.desc));
        UIUtility.Safe_NGUI<UILabel>(ref curUseName, StrUtil.GetText(info.name));
        UIUtility.Safe_NGUI<UISprite>(ref curIcon, info.picturePreset);
        UIUtility.Snap_Sprite(curIcon);
        setState(info.id);
    }

    /// <summary>
    /// Records the shown icon as the one OnChangeIcon will send, then picks one of three states.
    /// Owned and in use: green "in use" text and no button. Owned but not in use: the set button.
    /// Not owned: red "not obtained" text and no button. The [RRGGBBAA]...[-] wrappers are NGUI
    /// colour tags.
    /// </summary>
    public void setState(int curIconID)
    {
        curChoosePicID = curIconID;
        bool isOwner = Singleton<UnionModel>.Instance.CheckIconIsOwner(curIconID);
        bool isSelect = curIconID == curUnionUseID;
        if (isOwner)
        {

            if (isSelect)
            {
                UIUtility.Safe_NGUI<UILabel>(ref curState, "[00FF00FF]" + StrUtil.GetText("使用中") + "[-]");
                btn_set.SetActive(false);
                curState.gameObject.SetActive(true);
            }
            else
            {
                btn_set.SetActive(true);
                curState.gameObject.SetActive(false);
            }
        }
        else
        {

            UIUtility.Safe_NGUI<UILabel>(ref curState, "[FF0000FF]" + StrUtil.GetText("未获得") + "[-]");
            btn_set.SetActive(false);
            curState.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Selecting an item moves the highlight and refreshes the detail area, which also updates
    /// curChoosePicID through setState.
    /// </summary>
    public void OnItemButtonClick(UnionHeadItem item)
    {
        headGroup.setSelectItem(item);
        RefreshCurUseInfo(item.ItemInfo);
    }

    /// <summary>
    /// Nothing changes locally until the server accepts the request. The success callback stores
    /// the id as a string, the same form as GuildInfo.pic, and closes the panel.
    /// </summary>
    public void OnChangeIcon()
    {
        Singleton<NetMsgControl>.Instance.RequestGuildUpdatePic(curChoosePicID
            , () =>
            {
                Singleton<UnionModel>.Instance.UnionChangeIcon(curChoosePicID.ToString());
                CloseUI();
            });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(btn_set))
        {
            OnChangeIcon();
        }
        else if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_title, StrUtil.GetText("修改头像"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_useBtn, StrUtil.GetText("使用"));
    }
}
