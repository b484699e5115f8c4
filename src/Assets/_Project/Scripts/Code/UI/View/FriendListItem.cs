/*
 * Renders one row of the friend list, with a rank taken from the row's position, and handles two
 * actions: gifting to the friend and opening a popup menu of actions for that friend. Refresh
 * chooses between the own-row layout and the other-player layout. It also shows either the give
 * button or the already-given marker, based on FriendModel. Clicks on the give button go to
 * OnFriendGive; clicks elsewhere on the row open the popup, and the chosen entry comes back
 * through PopupCallBack to PopupMgr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendListItem : LoopItemBase
{
    UITexture head;

    UISprite rank_icon;
    UILabel rank_num;
    UILabel Label_name;
    UILabel Label_id;
    UILabel cap_num;
    UISprite union_icon;
    UILabel union_name;

    GameObject Button_give;
    GameObject isGive;
    GameObject mySelf;
    GameObject other;

    UILabel lb_give;
    UILabel lb_done;

    public GayfriendInfo info;
    /// <summary>
    /// True when the row is the player's own entry. It is set in Refresh and read again after a
    /// gift, so the own row never shows give controls.
    /// </summary>
    bool isMySelf = false;

    /// <summary>
    /// Menu entries offered by the popup, in display order. PopupCallBack has a case for each of
    /// them.
    /// </summary>
    List<PopupType> popupList;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_id = UIUtility.GetComponent<UILabel>(Trans, "Label_id");
        cap_num = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        rank_icon = UIUtility.GetComponent<UISprite>(Trans, "rank_icon");
        rank_num = UIUtility.GetComponent<UILabel>(Trans, "rank_num");
        union_icon = UIUtility.GetComponent<UISprite>(Trans, "union_icon");
        union_name = UIUtility.GetComponent<UILabel>(Trans, "union_name");

        Button_give = UIUtility.Control("Button_give", m_gameobj);
        isGive = UIUtility.Control("isGive", m_gameobj);
        mySelf = UIUtility.Control("choose", m_gameobj);
        other = UIUtility.Control("nor", m_gameobj);
        lb_give = UIUtility.GetComponent<UILabel>(Button_give.transform, "label_give");
        lb_done = isGive.GetComponent<UILabel>();

        UIUtility.BindClickEvent(Button_give, OnClick);
        // The whole row is also clickable. OnClick tells a row click apart from a give-button
        // click by comparing the sender.
        UIUtility.BindClickEvent(m_gameobj, OnClick);

        popupList = new List<PopupType>()
        {
            PopupType.PersonalInfo, PopupType.UnionInfo, PopupType.Attack,PopupType.RemoveFriend
        };
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        info = (data as GayfriendInfo);
        UIUtility.Safe_NGUI(ref Label_name, info.name);
        UIUtility.Safe_NGUI(ref Label_id, info.id);
        UIUtility.Safe_NGUI(ref cap_num, info.cup);
        // The rank is the zero-based dataIndex plus one, so the first row shows rank 1.
        UIUtility.Safe_NGUI(ref rank_num, StrUtil.GetText("第{0}名", dataIndex+1));
        UIUtility.Safe_NGUI(ref rank_icon, GameConst.GetRankIconByIdx(dataIndex+1));
        UIUtility.Safe_NGUI(ref union_name, info.guildId > 0 ? info.guildName: StrUtil.GetText("当前暂无公会") );
        UIUtility.Safe_NGUI(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);
        UIUtility.Snap_Sprite(union_icon, 0.8f, false);
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, info.pic, info.id);


        isMySelf = info.id == Singleton<UserModel>.Instance.UserId;
        mySelf.SetActive(isMySelf);
        other.SetActive(!isMySelf);
        // The give button and the given marker are exclusive. For another player exactly one of
        // them shows, depending on IsGiveByUid; for the own row both are hidden.
        Button_give.SetActive(!isMySelf && !Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
        isGive.SetActive(!isMySelf && Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
        // Only dataIndex 0 to 2 show a rank icon. Those rows move the rank label down to y -60.5,
        // while other rows keep it at y -10. Both branches set the position, so a reused row never
        // keeps the other layout.
        rank_icon.gameObject.SetActive(dataIndex < 3);
        if (dataIndex < 3)
        {
            rank_num.transform.localPosition = new Vector3(-5, -60.5f, 0);
        }
        else
        {
            rank_num.transform.localPosition = new Vector3(-5, -10f, 0);
        }
        RefreshLabel();
    }

    public void OnFriendGive()
    {
        // A friend who has already been gifted is turned away locally, without sending a request.
        if(Singleton<FriendModel>.Instance.IsGiveByUid(info.id))
        {
            DebugManager.AlertMsg("该好友已完成赠送", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendGive(info.id, delegate
        {
            // The model is updated first, so the visibility lines below read the new gifted state
            // and swap the button for the marker.
            Singleton<FriendModel>.Instance.UpdateGiveFriend(info.id);
            Button_give.SetActive(!isMySelf && !Singleton<FriendModel>.Instance.IsGiveByUid(info.id));
            isGive.SetActive(!isMySelf && Singleton<FriendModel>.Instance.IsGiveByUid(info.id));

        });
    }

    void ShowPopupView()
    {
        // Clicking the own row opens no popup.
        if(info.id == Singleton<UserModel>.Instance.UserId)
        {
            return;
        }
        Hashtable hash = new Hashtable();
        hash["id"] = info.id;
        hash["name"] = info.name;
        Singleton<UIMgr>.Instance.ShowPopupTips(info.name, popupList, null, PopupCallBack);
    }

    public void PopupCallBack(PopupType type)
    {
        Hashtable hash = new Hashtable();
        hash["id"] = info.id;
        hash["name"] = info.name;
        switch (type)
        {
            case PopupType.Attack:
                Singleton<PopupMgr>.Instance.OnCombat(hash);
                break;
            case PopupType.RemoveFriend:
                Singleton<PopupMgr>.Instance.OnRemoveFriend(hash);
                break;
            case PopupType.PersonalInfo:
                Singleton<PopupMgr>.Instance.OnPersonalInfo(hash);
                break;
            case PopupType.UnionInfo:
                // For the union entry, the id key is replaced by the friend's guildId and a depth
                // flag is added. The other actions receive the friend's own id and name.
                hash["id"] = info.guildId;
                hash["depth"] = true;
                Singleton<PopupMgr>.Instance.OnUnionInfo(hash);
                break;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if(obj.Equals(Button_give))
        {
            OnFriendGive();
        }
        else if(obj.Equals(m_gameobj))
        {
            ShowPopupView();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_give, StrUtil.GetText("赠送"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("已赠送"));
    }
}
