/*
 * Shows one player in the add-friend list (avatar, name, id, cup count and guild) and sends a
 * friend application from its add button. setObj must run first, because it looks up the child
 * widgets by name. Refresh then fills them from a GayfriendInfo and resets the row to show the add
 * button. A click on the add button goes through AddFriend, which runs local checks before asking
 * the server, and only the server's reply swaps the button for the applied marker.
 */
using UnityEngine;

public class FriendAddItem : AItemBase
{
    UITexture head;
    UILabel Label_name;
    UILabel Label_id;
    UILabel cap_num;
    UISprite union_icon;
    UILabel union_name;

    GameObject Button_add;

    UILabel lb_add;
    UILabel lb_apply;

    /// <summary>
    /// Row data kept from the last Refresh. AddFriend reads its id, so Refresh must run before any
    /// click.
    /// </summary>
    GayfriendInfo info;

    GameObject applyDone;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_id = UIUtility.GetComponent<UILabel>(Trans, "Label_id");
        cap_num = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        union_icon = UIUtility.GetComponent<UISprite>(Trans, "union_icon");
        union_name = UIUtility.GetComponent<UILabel>(Trans, "union_name");

        Button_add = UIUtility.Control("Button_add", m_gameobj);
        applyDone = UIUtility.Control("applyDone", m_gameobj);
        UIUtility.BindClickEvent(Button_add, OnClick);
        lb_add = UIUtility.GetComponent<UILabel>(Button_add.transform, "label_add");
        // The applied label sits on the applyDone object itself, not on a child of it.
        lb_apply = applyDone.GetComponent<UILabel>();

    }
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        info =  (data as GayfriendInfo);
        UIUtility.Safe_NGUI(ref Label_name, info.name);
        UIUtility.Safe_NGUI(ref Label_id, info.id);
        UIUtility.Safe_NGUI(ref cap_num, info.cup);
        // A guildId of 0 or less counts as having no guild, and the row shows the fallback text
        // instead of guildName.
        UIUtility.Safe_NGUI(ref union_name, info.guildId > 0 ? info.guildName :
            StrUtil.GetText("当前暂无公会"));
        UIUtility.Safe_NGUI(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);
        UIUtility.Snap_Sprite(union_icon, 0.8f, false);
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, info.pic, info.id);

        // Every Refresh returns the row to the add state, so a reused row does not keep the
        // applied marker from its earlier data.
        applyDone.SetActive(false);
        Button_add.SetActive(true);
        RefreshLabel();
    }
    public void AddFriend()
    {
        // Three local checks run in order before any request: the player's own id, an existing
        // friend, then a full friend list. Each one shows an alert and stops.
        if(info.id == Singleton<UserModel>.Instance.UserId)
        {
            DebugManager.AlertMsg("不可以添加自己", true);
            return;
        }
        if(Singleton<FriendModel>.Instance.IsFriendByUid(info.id))
        {
            DebugManager.AlertMsg("对方已经是您的好友", true);
            return;
        }
        if (Singleton<FriendModel>.Instance.IsCapacity)
        {
            DebugManager.AlertMsg("您的好友数量已达上限", true);
            return;
        }
        // The button swap happens only in the success callback, so a failed request leaves the add
        // button visible.
        Singleton<NetMsgControl>.Instance.RequestFriendApply(info.id, delegate
        {
            applyDone.SetActive(true);
            Button_add.SetActive(false);
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if(obj.Equals(Button_add))
        {
            AddFriend();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_add, StrUtil.GetText("添加"));
        UIUtility.Safe_NGUI(ref lb_apply, StrUtil.GetText("已申请"));
    }
}
