/// <summary>
/// Turns incoming messages into typed objects and passes the successful ones on. CollectObservers
/// pairs each numeric id with one handler method of this class. Each handler builds a new message
/// object of its own type, lets it Read itself from the given MsgReader, and asks
/// MUtils.ShowGCMessageError about its feedback. When that call returns true the handler stops
/// there and the message goes no further; otherwise it is handed to the NetMsgControl singleton.
/// The class has no fields, so handlers share nothing between calls except those two outside
/// helpers.
/// </summary>
public class RoleGCMessage : GCMessage
{
    /// <summary>
    /// Does no setup of its own. The id-to-handler table is built in CollectObservers, so a new
    /// message needs a line there, not here.
    /// </summary>
    public RoleGCMessage()
    {

    }

    /// <summary>
    /// Builds the whole table in one place with 54 Register calls, one for each handler below, each
    /// giving an id and a method group. To add a message, write a handler in the pattern below and
    /// add its Register line here; a handler without a Register line is not reached through this
    /// table.
    /// </summary>
    protected override void CollectObservers()
    {
        // Each call names its id and handler together, so the lines need not follow numeric order.
        // For example, 13082 sits after 13045 and 13125 sits before 13117, and neither id reaches
        // a different method because of its position.
        Register(13019, GC_Loading_Role);
        Register(13098, GC_Rename);
        Register(13021, GC_CollectResources);
        Register(13023, GC_AccelerateUpgradeElement);
        Register(13025, GC_UpgradeElement);
        Register(13027, GC_BuyGuard);
        Register(13029, GC_BuyShield);
        Register(13031, GC_BuyResource);
        Register(13033, GC_GetDefenseRecordList);
        Register(13035, GC_GetDefenseRecordPlayBack);
        Register(13039, GC_GetRanking);
        Register(13041, GC_SaveLayout);
        Register(13043, GC_EnableLayout);
        Register(13045, GC_OnekeyLayout);
        Register(13082, GC_GetOnekeyLayoutRet);
        Register(13047, GC_SearchOpponent);
        Register(13049, GC_BeginBattle);
        Register(13051, GC_AgainBeginBattle);
        Register(13053, GC_SaveArchives);
        Register(13055, GC_GiveUpBattle);
        Register(13057, GC_WinBattle);
        Register(13077, GC_UserDoubleCard);
        Register(13079, GC_SeeSolution);
        Register(13061, GC_OpenAdvanced);
        Register(13063, GC_FinishAdvanced);
        Register(13065, GC_ModifyMapId);
        Register(13067, GC_SaveModifyMapId);
        Register(13069, GC_BuySkin);
        Register(13071, GC_UseSkin);
        Register(13073, GC_ReplaceElement);
        Register(13075, GC_GetDefenseRecordSolution);
        // From here the ids include even values such as 13084 and 13086, while most earlier ones
        // are odd. The code treats both alike, and no id in this list appears twice.
        Register(13084, GC_UpdateAtt);
        Register(13086, GC_UpdateGuideState);
        Register(13088, GC_SeeAttackedRecord);
        Register(13092, GC_GetAttackedRemindList);
        Register(13094, GC_AIInfo);
        Register(13100, GC_RoleInfo);
        Register(13102, GC_Refresh);
        Register(13104, GC_GetOtherDefenseRecordList);
        Register(13106, GC_GetOtherDefenseRecordSolution);
        Register(13108, GC_SaveLongPress);
        Register(13110, GC_Report);
        Register(13113, GC_ForceSaveLayout);
        Register(13115, GC_Pve_Info);
        Register(13125, GC_Pve_Plan);
        Register(13117, GC_Pve_Begin);
        Register(13119, GC_Pve_Again);
        Register(13121, GC_Pve_Win);
        Register(13123, GC_Pve_StarReward);
        Register(13127, GC_Pve_DoubleCar);
        Register(13129, GC_Get_RoleInfo);
        Register(13131, GC_LeaveMessage);
        Register(13133, GC_Pve_SeeSolution);
        Register(13135, GC_Season);
    }

    /// <summary>
    /// Handler for id 13019. Every handler below repeats these same steps with only the message
    /// type changed, so a change to the pattern has to be made in each of them.
    /// </summary>
    public void GC_Loading_Role(MsgReader reader)
    {
        // A fresh object per call, so values decoded from one message cannot carry over into the
        // next.
        var msg = new GC_Loading_Role_Msg();
        // Read takes its data from the reader passed in. It runs before the check so that feedback
        // is tested on the decoded message rather than on a newly constructed object. Nothing here
        // catches an exception from Read, so one would leave this handler.
        msg.Read(reader);
        // A true result drops the message at this point; a false result lets it continue to
        // NetMsgControl.
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        // Only messages that passed the feedback check get here, and the singleton instance is
        // fetched anew on every call.
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Reached through id 13098, which is registered second even though it is numerically far above
    /// 13021.
    /// </summary>
    public void GC_Rename(MsgReader reader)
    {
        var msg = new GC_Rename_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13021. The message type created here decides which Read implementation consumes the
    /// reader.
    /// </summary>
    public void GC_CollectResources(MsgReader reader)
    {
        var msg = new GC_CollectResources_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13023. Same read, check and forward steps as GC_Loading_Role.
    /// </summary>
    public void GC_AccelerateUpgradeElement(MsgReader reader)
    {
        var msg = new GC_AccelerateUpgradeElement_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13025. An error in feedback stops it before NetMsgControl.
    /// </summary>
    public void GC_UpgradeElement(MsgReader reader)
    {
        var msg = new GC_UpgradeElement_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13027.
    /// </summary>
    public void GC_BuyGuard(MsgReader reader)
    {
        var msg = new GC_BuyGuard_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13029.
    /// </summary>
    public void GC_BuyShield(MsgReader reader)
    {
        var msg = new GC_BuyShield_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13031.
    /// </summary>
    public void GC_BuyResource(MsgReader reader)
    {
        var msg = new GC_BuyResource_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13033. Note that 13037 is skipped between this entry and the next two in
    /// CollectObservers.
    /// </summary>
    public void GC_GetDefenseRecordList(MsgReader reader)
    {
        var msg = new GC_GetDefenseRecordList_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13035.
    /// </summary>
    public void GC_GetDefenseRecordPlayBack(MsgReader reader)
    {
        var msg = new GC_GetDefenseRecordPlayBack_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13039.
    /// </summary>
    public void GC_GetRanking(MsgReader reader)
    {
        var msg = new GC_GetRanking_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13041. Compare GC_ForceSaveLayout under 13113, which is a separate handler and a separate
    /// message type.
    /// </summary>
    public void GC_SaveLayout(MsgReader reader)
    {
        var msg = new GC_SaveLayout_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13043.
    /// </summary>
    public void GC_EnableLayout(MsgReader reader)
    {
        var msg = new GC_EnableLayout_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13045. Its registration is directly followed by 13082 for GC_GetOnekeyLayoutRet.
    /// </summary>
    public void GC_OnekeyLayout(MsgReader reader)
    {
        var msg = new GC_OnekeyLayout_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13082, registered out of numeric order next to 13045.
    /// </summary>
    public void GC_GetOnekeyLayoutRet(MsgReader reader)
    {
        var msg = new GC_GetOnekeyLayoutRet_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13047.
    /// </summary>
    public void GC_SearchOpponent(MsgReader reader)
    {
        var msg = new GC_SearchOpponent_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13049.
    /// </summary>
    public void GC_BeginBattle(MsgReader reader)
    {
        var msg = new GC_BeginBattle_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13051.
    /// </summary>
    public void GC_AgainBeginBattle(MsgReader reader)
    {
        var msg = new GC_AgainBeginBattle_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13053.
    /// </summary>
    public void GC_SaveArchives(MsgReader reader)
    {
        var msg = new GC_SaveArchives_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13055.
    /// </summary>
    public void GC_GiveUpBattle(MsgReader reader)
    {
        var msg = new GC_GiveUpBattle_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13057.
    /// </summary>
    public void GC_WinBattle(MsgReader reader)
    {
        var msg = new GC_WinBattle_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13077. It is registered before 13061 although it is numerically higher.
    /// </summary>
    public void GC_UserDoubleCard(MsgReader reader)
    {
        var msg = new GC_UserDoubleCard_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13079.
    /// </summary>
    public void GC_SeeSolution(MsgReader reader)
    {
        var msg = new GC_SeeSolution_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13061.
    /// </summary>
    public void GC_OpenAdvanced(MsgReader reader)
    {
        var msg = new GC_OpenAdvanced_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13063.
    /// </summary>
    public void GC_FinishAdvanced(MsgReader reader)
    {
        var msg = new GC_FinishAdvanced_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13065.
    /// </summary>
    public void GC_ModifyMapId(MsgReader reader)
    {
        var msg = new GC_ModifyMapId_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13067.
    /// </summary>
    public void GC_SaveModifyMapId(MsgReader reader)
    {
        var msg = new GC_SaveModifyMapId_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13069.
    /// </summary>
    public void GC_BuySkin(MsgReader reader)
    {
        var msg = new GC_BuySkin_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13071.
    /// </summary>
    public void GC_UseSkin(MsgReader reader)
    {
        var msg = new GC_UseSkin_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13073.
    /// </summary>
    public void GC_ReplaceElement(MsgReader reader)
    {
        var msg = new GC_ReplaceElement_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13075. This is the last odd id before the run of even ones starting at 13084.
    /// </summary>
    public void GC_GetDefenseRecordSolution(MsgReader reader)
    {
        var msg = new GC_GetDefenseRecordSolution_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13084. It is even-numbered but is read, checked and forwarded exactly like the odd ones.
    /// </summary>
    public void GC_UpdateAtt(MsgReader reader)
    {
        var msg = new GC_UpdateAtt_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13086.
    /// </summary>
    public void GC_UpdateGuideState(MsgReader reader)
    {
        var msg = new GC_UpdateGuideState_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13088.
    /// </summary>
    public void GC_SeeAttackedRecord(MsgReader reader)
    {
        var msg = new GC_SeeAttackedRecord_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13092.
    /// </summary>
    public void GC_GetAttackedRemindList(MsgReader reader)
    {
        var msg = new GC_GetAttackedRemindList_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13094.
    /// </summary>
    public void GC_AIInfo(MsgReader reader)
    {
        var msg = new GC_AIInfo_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13100. Compare GC_Get_RoleInfo under 13129, which uses its own message type.
    /// </summary>
    public void GC_RoleInfo(MsgReader reader)
    {
        var msg = new GC_RoleInfo_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13102.
    /// </summary>
    public void GC_Refresh(MsgReader reader)
    {
        var msg = new GC_Refresh_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13104.
    /// </summary>
    public void GC_GetOtherDefenseRecordList(MsgReader reader)
    {
        var msg = new GC_GetOtherDefenseRecordList_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13106.
    /// </summary>
    public void GC_GetOtherDefenseRecordSolution(MsgReader reader)
    {
        var msg = new GC_GetOtherDefenseRecordSolution_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13108.
    /// </summary>
    public void GC_SaveLongPress(MsgReader reader)
    {
        var msg = new GC_SaveLongPress_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13110.
    /// </summary>
    public void GC_Report(MsgReader reader)
    {
        var msg = new GC_Report_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13113.
    /// </summary>
    public void GC_ForceSaveLayout(MsgReader reader)
    {
        var msg = new GC_ForceSaveLayout_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13115.
    /// </summary>
    public void GC_Pve_Info(MsgReader reader)
    {
        var msg = new GC_Pve_Info_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13125. It is registered before 13117 even though it is higher, which does not change the
    /// pairing.
    /// </summary>
    public void GC_Pve_Plan(MsgReader reader)
    {
        var msg = new GC_Pve_Plan_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13117.
    /// </summary>
    public void GC_Pve_Begin(MsgReader reader)
    {
        var msg = new GC_Pve_Begin_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13119.
    /// </summary>
    public void GC_Pve_Again(MsgReader reader)
    {
        var msg = new GC_Pve_Again_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13121.
    /// </summary>
    public void GC_Pve_Win(MsgReader reader)
    {
        var msg = new GC_Pve_Win_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13123.
    /// </summary>
    public void GC_Pve_StarReward(MsgReader reader)
    {
        var msg = new GC_Pve_StarReward_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13127.
    /// </summary>
    public void GC_Pve_DoubleCar(MsgReader reader)
    {
        var msg = new GC_Pve_DoubleCar_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13129.
    /// </summary>
    public void GC_Get_RoleInfo(MsgReader reader)
    {
        var msg = new GC_Get_RoleInfo_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13131.
    /// </summary>
    public void GC_LeaveMessage(MsgReader reader)
    {
        var msg = new GC_LeaveMessage_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13133.
    /// </summary>
    public void GC_Pve_SeeSolution(MsgReader reader)
    {
        var msg = new GC_Pve_SeeSolution_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }

    /// <summary>
    /// Id 13135, the last Register entry. Like every other handler it creates its message, reads
    /// it, checks feedback and then forwards it.
    /// </summary>
    public void GC_Season(MsgReader reader)
    {
        var msg = new GC_Season_Msg();
        msg.Read(reader);
        if (MUtils.ShowGCMessageError(msg.feedback))
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.HandleOnMsg(msg);
    }
}
