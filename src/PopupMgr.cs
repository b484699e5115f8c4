/*
 * Turns a PopupType into a menu label and, when a menu entry is chosen, runs the matching action
 * with the Hashtable of arguments the menu was opened with. Most guild and friend actions follow
 * one chain: show UnionTipsView with a confirm text, send a NetMsgControl request when the player
 * confirms, and only in the request's success callback update UnionModel or FriendModel and show
 * an alert. The three Get…Power methods each return the entries offered to one viewer rank, given
 * the target's job. PopupView hands the chosen entry back through OnPopupHandleEvent.
 */
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 本类用于统一调用点击指令，得到界面的上下文，做统一处理
/// </summary>
public class PopupMgr: Singleton<PopupMgr>
{
    /// <summary>
    /// Casts the raw number straight to PopupType; a value with no matching case falls to the
    /// default branch and yields an empty string.
    /// </summary>
    public string GetPopupNameById(int id)
    {
        return GetPopupNameById((PopupType)id);
    }

    /// <summary>
    /// Each label goes through StrUtil.GetText, so the Chinese literal serves as the lookup key.
    /// Any type not listed here gives string.Empty.
    /// </summary>
    public string GetPopupNameById(PopupType type)
    {
        switch (type)
        {
            case PopupType.ChangeCDR:
                return StrUtil.GetText("转让会长");
            case PopupType.PersonalInfo:
                return StrUtil.GetText("个人信息");
            case PopupType.Attack:
                return StrUtil.GetText("切磋");
            case PopupType.QuitUnion:
                return StrUtil.GetText("退出公会");
            case PopupType.KickedUnion:
                return StrUtil.GetText("请出公会");
            case PopupType.AppointVice:
                return StrUtil.GetText("任命副会长");
            case PopupType.RemovalOffice:
                return StrUtil.GetText("解除职务");
            case PopupType.UnionInfo:
                return StrUtil.GetText("公会信息");
            case PopupType.RemoveFriend:
                return StrUtil.GetText("移除好友");
            case PopupType.CheckMessage:
                return StrUtil.GetText("查看留言");
            default:
                return string.Empty;
        }

    }

    /// <summary>
    /// Dispatches to the handler for each listed type and passes args through unchanged; an
    /// unlisted type does nothing. args defaults to null, and every handler that reads args returns
    /// at once when it is null.
    /// </summary>
    public void OnPopupHandleEvent(PopupType type, Hashtable args = null)
    {
        switch (type)
        {
            //公会弹出框
            case PopupType.ChangeCDR:
                OnChangeCDR(args);
                break;
            case PopupType.PersonalInfo:
                OnPersonalInfo(args);
                break;
            case PopupType.Attack:
                OnCombat(args);
                break;
            case PopupType.QuitUnion:
                OnQuitUnion(args);
                break;
            case PopupType.KickedUnion:
                OnKickedUnion(args);
                break;
            case PopupType.AppointVice:
                OnAppointVice(args);
                break;
            case PopupType.RemovalOffice:
                OnRemovalOffice(args);
                break;
            case PopupType.UnionInfo:
                OnUnionInfo(args);
                break;
            case PopupType.RemoveFriend:
                OnRemoveFriend(args);
                break;
            case PopupType.CheckMessage:
                OnCheckMessage(args);
                break;
        }
    }

    /// <summary>
    /// 转让会长
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnChangeCDR(Hashtable args)
    {
        // Required keys: "id" must hold a boxed long and "name" a string, because the unboxing
        // casts below throw InvalidCastException on any other boxed type, such as an int.
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        // Nothing is sent to the server until the player presses confirm in UnionTipsView. The tip
        // content is filled in the callback that ShowUI invokes with the panel.
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            // The name is wrapped in an NGUI color tag, which [-] closes, before it is inserted
            // into the {0} slot of the localized text.
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text, StrUtil.GetText("确认转让?"), StrUtil.GetText("您是否确认要把会长的位置转让给{0}?转让后您将变成普通成员。", "[FFFC87FF]" + name + "[-]"), () =>
            {
                // The same appoint request serves transfer, deputy appointment and removal. Only
                // the UnionJobType value differs: CDR here, Deputy and Member in the two handlers
                // below.
                NetMsgControl.Instance.RequestGuildAppoint((int)UnionJobType.CDR, id, () =>
                {
                    // Local member data changes only in the success callback, so a request that
                    // never succeeds leaves UnionModel untouched.
                    UnionModel.Instance.ChangeUnionJobCall(id, (int)UnionJobType.CDR);
                    DebugManager.AlertMsg("转让成功", true);
                });
            });
        },null,true,false);
    }

    /// <summary>
    /// 查看玩家详细信息
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnPersonalInfo(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];

        // OtherPersonalView is opened only from the success callback of the info request, not when
        // the handler is called.
        NetMsgControl.Instance.RequestOtherPlayerInfo(id,()=>{
            UIMgr.Instance.ShowUI(UIPanelName.OtherPersonalView,null,null,true,false);
        });
    }

    /// <summary>
    /// 发起切磋
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnCombat(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        // Requests a direct match against this id. On success, Attack_Type is stored on
        // PlayerModel before TransformMode switches to normal attack mode.
        NetMsgControl.Instance.RequestSearchOpponent((int)AttackType.DirectMatch, id, () =>
            {
            PlayerModel.Instance.Attack_Type = AttackType.DirectMatch;
            DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);

        });
    }

    /// <summary>
    /// 退出帮会
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnQuitUnion(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text, StrUtil.GetText("确认退出?"), StrUtil.GetText("您是否确认退出公会?"), () =>
            {
                // Quitting and kicking share RequestGuildOut. The first argument is 0 here and 1
                // in OnKickedUnion, and both read the same "id" key from args.
                NetMsgControl.Instance.RequestGuildOut(0, id, () =>
                {
                    // Unlike kicking, quitting also sets the player's own union id to 0 and
                    // refreshes the union view, because it is the player who leaves.
                    UnionModel.Instance.UnionOutCall(id);

                    UserModel.Instance.ReUnionID(0);
                    UnionModel.Instance.RefreshUnionView();
                    DebugManager.AlertMsg("您已退出公会", true);
                });
            });
        }, null, true, false);
    }

    /// <summary>
    /// 踢出帮派
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnKickedUnion(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text, StrUtil.GetText("确认踢出?"), StrUtil.GetText("您是否要把{0}踢出公会?", "[FFFC87FF]" + name + "[-]"), () =>
            {
                NetMsgControl.Instance.RequestGuildOut(1, id, () =>
                {
                    // Only the kicked member's local record is removed; the player's own union id
                    // is left as it is.
                    UnionModel.Instance.UnionOutCall(id);
                    DebugManager.AlertMsg("踢出成员成功", true);
                });
            });
        }, null, true, false);
    }

    /// <summary>
    /// 任命副会长
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnAppointVice(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text, StrUtil.GetText("确认任命?"), StrUtil.GetText("您是否要任命{0}为公会副会长?", "[FFFC87FF]" + name + "[-]"), () =>
            {
                NetMsgControl.Instance.RequestGuildAppoint((int)UnionJobType.Deputy, id, () =>
                {
                    UnionModel.Instance.ChangeUnionJobCall(id, (int)UnionJobType.Deputy);
                    DebugManager.AlertMsg("任命成功", true);
                });
            });
        }, null, true, false);

    }

    /// <summary>
    /// 解除职位
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnRemovalOffice(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text,StrUtil.GetText("确认解除?"),StrUtil.GetText("您是否要解除{0}的副会长职位?", "[FFFC87FF]" + name + "[-]"), () =>
            {
                // Removing an office is done by appointing the target back to Member through the
                // same appoint request.
                NetMsgControl.Instance.RequestGuildAppoint((int)UnionJobType.Member, id, () =>
                {
                    UnionModel.Instance.ChangeUnionJobCall(id, (int)UnionJobType.Member);
                    DebugManager.AlertMsg("解除成功", true);
                });
            });
        }, null, true, false);

    }

    /// <summary>
    /// 查询帮派详情
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnUnionInfo(Hashtable args)
    {
        if (args == null)
            return;
        // Unlike the other handlers, "id" may hold a boxed int or a boxed long. The is-int check
        // picks the matching unboxing, so neither cast throws.
        long id = 0;
        if (args["id"] is int)
            id = (int)args["id"];
        else
            id = (long)args["id"];
        // Equals(0) is true only for a boxed int 0, because a boxed long 0 does not equal int 0.
        // The id == 0 test covers the long case. Either one means the target has no union, so an
        // alert is shown and no request is sent.
        if (args["id"].Equals(0) || id == 0)
        {
            DebugManager.AlertMsg("该玩家尚未加入任何公会",true);
            return;
        }
        NetMsgControl.Instance.RequestGuildInfo(id, () =>
        {
            // The optional "depth" key must hold a bool when present. When it is missing, false is
            // passed to UnionOtherTeamView.RefreshContent.
            bool setDepth = false;
            if(args.ContainsKey("depth"))
                setDepth = (bool)args["depth"];
            UIMgr.Instance.ShowUI(UIPanelName.UnionOtherTeamView, (panel) =>
            {
                UnionOtherTeamView.Instance.RefreshContent(id,setDepth);
            },null,true,false);
        });
    }  

    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnAddFriend(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text,StrUtil.GetText("确认添加?"), StrUtil.GetText("您是否要添加{0}为好友?", "[FFFC87FF]" + name + "[-]"), () =>
            {
                // Unlike removal, no local model is updated after the apply request.
                NetMsgControl.Instance.RequestFriendApply(id, null, null, true);
            });
        }, null, true, false);
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnRemoveFriend(Hashtable args)
    {
        if (args == null)
            return;
        long id = (long)args["id"];
        string name = (string)args["name"];
        UIMgr.Instance.ShowUI(UIPanelName.UnionTipsView, (panel) =>
        {
            UnionTipsView.Instance.RefreshContent(UnionTipType.Text,StrUtil.GetText("确认删除?"), StrUtil.GetText("您是否要把{0}从好友列表中删除?", "[FFFC87FF]" + name + "[-]"), () =>
            {
                // The friend is deleted from FriendModel only after the server confirms the
                // delete.
                NetMsgControl.Instance.RequestFriendDelete(id, () =>
                {
                    FriendModel.Instance.DeleteFriend(id);
                });
            });
        }, null, true, false);

    }

    /// <summary>
    /// 查看留言
    /// </summary>
    /// <param name="args">Arguments.</param>
    public void OnCheckMessage(Hashtable args)
    {

    }

    /// <summary>
    /// 会长可操作按钮
    /// </summary>
    /// <returns>The CDR power.</returns>
    /// <param name="targetJob">Target job.</param>
    public List<PopupType> GetCDRPower(UnionJobType targetJob)
    {
        // A deputy target's last entry is RemovalOffice and a member target's is AppointVice. Any
        // other target job, including CDR, returns null rather than an empty list, so callers must
        // check for null.
        switch (targetJob)
        {
            case UnionJobType.Deputy:
                List<PopupType> dataA = new List<PopupType> { PopupType.ChangeCDR, PopupType.PersonalInfo, PopupType.Attack, PopupType.KickedUnion, PopupType.RemovalOffice };
                return dataA;
            case UnionJobType.Member:
                List<PopupType> dataB = new List<PopupType> { PopupType.ChangeCDR, PopupType.PersonalInfo, PopupType.Attack, PopupType.KickedUnion, PopupType.AppointVice };
                return dataB;
            default:
                return null;
        }
    }

    /// <summary>
    /// 副会长可操作按钮
    /// </summary>
    /// <returns>The deputy power.</returns>
    /// <param name="targetJob">Target job.</param>
    public List<PopupType> GetDeputyPower(UnionJobType targetJob)
    {
        // CDR and Deputy targets share one case and get only info and combat entries; only Member
        // targets add KickedUnion. Any other job returns null.
        switch (targetJob)
        {
            case UnionJobType.CDR:
            case UnionJobType.Deputy:
                List<PopupType> dataA = new List<PopupType> { PopupType.PersonalInfo, PopupType.Attack };
                return dataA;
            case UnionJobType.Member:
                List<PopupType> dataB = new List<PopupType> { PopupType.PersonalInfo, PopupType.Attack, PopupType.KickedUnion };
                return dataB;
            default:
                return null;
        }
    }

    /// <summary>
    /// 普通成员可操作按钮
    /// </summary>
    /// <returns>The member power.</returns>
    /// <param name="targetJob">Target job.</param>
    public List<PopupType> GetMemberPower(UnionJobType targetJob)
    {
        // Every listed job gets the same two entries in a list newly built on each call; any other
        // job returns null.
        switch (targetJob)
        {
            case UnionJobType.CDR:
            case UnionJobType.Deputy:
            case UnionJobType.Member:
                List<PopupType> dataB = new List<PopupType> { PopupType.PersonalInfo, PopupType.Attack};
                return dataB;

            default:
                return null;
        }
    }
}
