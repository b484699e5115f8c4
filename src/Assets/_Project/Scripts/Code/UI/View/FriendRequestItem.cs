/*
 * Shows one pending friend request with the sender's avatar, name, id, cup count and guild, plus
 * accept and reject buttons. Both buttons send RequestFriendCheck for the sender's id, with 0 for
 * accept and 1 for reject. On success, either button removes the request from FriendModel.
 * Accepting first checks the friend list capacity locally; rejecting has no local check.
 */
using UnityEngine;

public class FriendRequestItem : LoopItemBase
{
    UITexture head;
    UILabel Label_name;
    UILabel Label_id;
    UILabel cap_num;
    UISprite union_icon;
    UILabel union_name;

    GameObject Button_reject;
    GameObject Button_agree;

    UILabel lb_agree;
    UILabel lb_reject;

    GayfriendInfo info;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_id = UIUtility.GetComponent<UILabel>(Trans, "Label_id");
        cap_num = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        union_icon = UIUtility.GetComponent<UISprite>(Trans, "union_icon");
        union_name = UIUtility.GetComponent<UILabel>(Trans, "union_name");
        Button_reject = UIUtility.Control("Button_reject", m_gameobj);
        Button_agree = UIUtility.Control("Button_agree", m_gameobj);
        lb_agree = UIUtility.GetComponent<UILabel>(Button_agree.transform, "label_agree");
        lb_reject = UIUtility.GetComponent<UILabel>(Button_reject.transform, "label_reject");

        UIUtility.BindClickEvent(Button_reject, OnClick);
        UIUtility.BindClickEvent(Button_agree, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // Refresh must run before any click, since both handlers read info.id.
        info = (data as GayfriendInfo);
        UIUtility.Safe_NGUI(ref Label_name, info.name);
        UIUtility.Safe_NGUI(ref Label_id, info.id);
        UIUtility.Safe_NGUI(ref cap_num, info.cup);
        // A guildId of 0 or less shows the fallback no-guild text.
        UIUtility.Safe_NGUI(ref union_name, info.guildId > 0 ? info.guildName :
            StrUtil.GetText("当前暂无公会"));
        UIUtility.Safe_NGUI(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);
        UIUtility.Snap_Sprite(union_icon, 0.8f, false);
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, info.pic, info.id);

        RefreshLabel();
    }
    public void OnReject()
    {
        Singleton<NetMsgControl>.Instance.RequestFriendCheck(1, info.id,
            delegate
            {
                // The request leaves the model only after the server answers. If the request
                // fails, the entry stays in the model.
                Singleton<FriendModel>.Instance.RemoveFriendReqList(info.id);
            });
    }

    void OnAgree()
    {
        // A full friend list blocks acceptance before any request is sent, and the request stays
        // pending.
        if(Singleton<FriendModel>.Instance.IsCapacity)
        {
            DebugManager.AlertMsg("您的好友数量已达上限", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendCheck(0, info.id,
            delegate
            {
                Singleton<FriendModel>.Instance.RemoveFriendReqList(info.id);
                DebugManager.AlertMsg("添加成功", true);
            });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }

        // These are two separate checks rather than else-if. The sender matches at most one
        // button, so at most one handler runs.
        if(obj.Equals(Button_reject))
        {
            OnReject();
        }
        if (obj.Equals(Button_agree))
        {
            OnAgree();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_agree, StrUtil.GetText("接受"));
        UIUtility.Safe_NGUI(ref lb_reject, StrUtil.GetText("拒绝"));
    }
}
