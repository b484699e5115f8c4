/*
 * Builds and sends the client's outgoing requests, one static method per request. Each method
 * follows the same sequence: it stores a fresh writer from ObtainWriter in the shared static
 * msgWriter, writes its arguments in a fixed order with the writer's typed write calls, appends
 * writeShort(0), and passes the needWait flag to SendPackage. Lists go out as an int count
 * followed by each element, and DefenseInfo objects write themselves into the same writer partway
 * through the sequence. Because every method reassigns the shared msgWriter, all of a request's
 * writes happen between its own ObtainWriter call and its own SendPackage call.
 */
using System.Collections.Generic;

/// <summary>
/// Holds only static senders and declares no fields of its own; msgWriter and ObtainWriter are
/// reached by unqualified name, so they come from the CGMessage base.
/// </summary>
public class RoleCGMessage : CGMessage
{
    /// <summary>
    /// 图片 名字 区服
    /// </summary>
    public static void CG_Loading_Role(string image, string name, string area, bool needWait = true)
    {
        // Each method passes its own number to ObtainWriter, and no two methods in this class
        // share one, so a copied method needs a new number.
        msgWriter = ObtainWriter(13018);
        // The three strings are written in parameter order: image, name, then area. Reordering
        // these writes changes the order in which the values are sent.
        msgWriter.writeUTF(image);
        msgWriter.writeUTF(name);
        msgWriter.writeUTF(area);
        // Every request in this class ends its payload with this writeShort(0) right before
        // SendPackage, including requests that have no other fields.
        msgWriter.writeShort(0);
        // needWait is forwarded unchanged; in every method it is the last parameter and defaults
        // to true.
        msgWriter.SendPackage(needWait);
    }
    
    /// <summary>
    /// 改名
    /// </summary>
    public static void CG_Rename(string name, bool needWait = true)
    {
        msgWriter = ObtainWriter(13097);
        // The new name is the only field written; no role id or current name goes with it.
        msgWriter.writeUTF(name);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 收集资源
    /// </summary>
    public static void CG_CollectResources(int resourceType,long elementId,bool needWait = true)
    {
        msgWriter = ObtainWriter(13020);
        // Here resourceType is written before elementId, while CG_AccelerateUpgradeElement writes
        // its long elementId first, so each method keeps its own field order.
        msgWriter.writeInt(resourceType);
        msgWriter.writeLong(elementId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 加速升级
    /// </summary>
    public static void CG_AccelerateUpgradeElement(long elementId,int elementType,int accelerateType,bool needWait = true)
    {
        msgWriter = ObtainWriter(13022);
        msgWriter.writeLong(elementId);
        msgWriter.writeInt(elementType);
        // The two ints follow the long in declaration order: elementType, then accelerateType.
        msgWriter.writeInt(accelerateType);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 升级 
    /// </summary>
    public static void CG_UpgradeElement(long elementId,bool needWait = true)
    {
        msgWriter = ObtainWriter(13024);
        // The element id is the only field, unlike the accelerated upgrade, which adds two ints
        // after it.
        msgWriter.writeLong(elementId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    
    /// <summary>
    /// 购买小兵
    /// </summary>
    public static void CG_BuyGuard(int code,bool needWait = true)
    {
        msgWriter = ObtainWriter(13026);
        msgWriter.writeInt(code);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 购买shield
    /// </summary>
    public static void CG_BuyShield(int buyType,bool needWait = true)
    {
        msgWriter = ObtainWriter(13028);
        msgWriter.writeInt(buyType);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 购买资源
    /// </summary>
    public static void CG_BuyResource(int buyType,int count,bool needWait = true)
    {
        msgWriter = ObtainWriter(13030);
        msgWriter.writeInt(buyType);
        // buyType is written before count, and count is sent as given, so zero or negative values
        // reach SendPackage unchanged.
        msgWriter.writeInt(count);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// state 进行状态
    /// </summary>
    public static void CG_GetDefenseRecordList(int state,bool needWait = true)
    {
        msgWriter = ObtainWriter(13032);
        // state is written as a single int, with no uid before it, unlike
        // CG_GetOtherDefenseRecordList.
        msgWriter.writeInt(state);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    public static void CG_GetDefenseRecordPlayBack(long id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13034);
        // This writes the same single long as CG_GetDefenseRecordSolution; only the ObtainWriter
        // number differs.
        msgWriter.writeLong(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    public static void CG_GetRanking(int rankType,int rankAtt,bool needWait = true)
    {
        msgWriter = ObtainWriter(13038);
        // rankType is written before rankAtt, both as ints.
        msgWriter.writeInt(rankType);
        msgWriter.writeInt(rankAtt);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 保存布局
    /// </summary>
    public static void CG_SaveLayout(int mapid,DefenseInfo defenseInfoList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13040);
        msgWriter.writeInt(mapid);
        // DefenseInfo writes its own fields into msgWriter at this point, after mapid and before
        // the trailing short.
        defenseInfoList.Write(msgWriter);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 启用顺序布局
    /// </summary>
    public static void CG_EnableLayout(int id,bool needWait = true)  
    {
        msgWriter = ObtainWriter(13042);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 一键布局
    /// </summary>
    public static void CG_OnekeyLayout(int id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13044);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 获取默认布局
    /// </summary>
    public static void CG_GetOnekeyLayout(int mapid,List<int> elementIds,bool needWait = true)  
    {
        msgWriter = ObtainWriter(13080);
        msgWriter.writeInt(mapid);
        int i;
        // Count is read once and written before the elements, so the length comes first. An empty
        // list writes only 0. A null list throws at Count before SendPackage is reached. Example:
        // elementIds {5, 9} gives mapid, 2, 5, 9, then the trailing short.
        int count = elementIds.Count;
        msgWriter.writeInt(count);
        for (i = 0; i < count; i++)
        {
            msgWriter.writeInt(elementIds[i]);
        }
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 寻找对手
    /// </summary>
    public static void CG_SearchOpponent(int type,long id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13046);
        msgWriter.writeInt(type);
        msgWriter.writeLong(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public static void CG_BeginBattle(long uid,string aidkitPos,bool needWait = true)
    {
        msgWriter = ObtainWriter(13048);
        // uid is followed by aidkitPos, which travels as a single UTF string rather than as
        // separate numbers.
        msgWriter.writeLong(uid);
        msgWriter.writeUTF(aidkitPos);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 再战一局
    /// </summary>
    public static void CG_AgainBeginBattle(long uid,bool needWait = true)
    {
        msgWriter = ObtainWriter(13050);
        // Only the uid is sent, without the aidkitPos string that CG_BeginBattle includes.
        msgWriter.writeLong(uid);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 保存进度
    /// </summary>
    public static void CG_SaveArchives(long uid,int attackLeftLife,int attackExtraStone
    ,int eatBloodBag,List<int> steps,bool needWait = true)
    {
        msgWriter = ObtainWriter(13052);
        msgWriter.writeLong(uid);
        // The three int counters are written in parameter order. The step list then follows as a
        // count plus one writeInt per step. Example: steps {1, 4} after the counters gives 2, 1,
        // 4.
        msgWriter.writeInt(attackLeftLife);
        msgWriter.writeInt(attackExtraStone);
        msgWriter.writeInt(eatBloodBag);
        int i;
        int count = steps.Count;
        msgWriter.writeInt(count);
        for (i = 0; i < count; i++)
        {
            msgWriter.writeInt(steps[i]);
        }
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 战斗结束
    /// </summary>
    public static void CG_WinBattle(long uid,int star,List<byte> steps,bool needWait = true)
    {
        msgWriter = ObtainWriter(13056);
        msgWriter.writeLong(uid);
        msgWriter.writeInt(star);
        int i;
        int count = steps.Count;
        // These steps are a List<byte>, and each one goes out with writeByte, unlike the int steps
        // of CG_SaveArchives. The count itself is still written with writeInt. Example: steps {3,
        // 0, 7} gives count 3, then the bytes 3, 0, 7.
        msgWriter.writeInt(count);
        for (i = 0; i < count; i++)
        {
            msgWriter.writeByte(steps[i]);
        }
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 使用双倍卡
    /// </summary>
    public static void CG_UserDoubleCard(bool needWait = true)
    {
        msgWriter = ObtainWriter(13076);
        // Nothing is written between ObtainWriter and the trailing short.
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 查看回放按钮
    /// </summary>
    public static void CG_SeeSolution(long logId,bool needWait = true)
    {
        // logId is the only field, written as a long.
        msgWriter = ObtainWriter(13078);
        msgWriter.writeLong(logId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 自建高级
    /// </summary>
    public static void CG_OpenAdvanced(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13060);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 创建自己高级完成
    /// </summary>
    public static void CG_FinishAdvanced(DefenseInfo defenseInfoList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13062);
        // Unlike CG_SaveLayout, no map id comes before the DefenseInfo data, so the layout is the
        // whole payload.
        defenseInfoList.Write(msgWriter);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 自建高级地图
    /// </summary>
    public static void CG_ModifyMapId(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13064);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 保存高级地图修改
    /// </summary>
    public static void CG_SaveModifyMapId(DefenseInfo defenseInfoList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13066);
        // As in CG_FinishAdvanced, the DefenseInfo data is written alone, with no id before it.
        defenseInfoList.Write(msgWriter);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 购买皮肤
    /// </summary>
    public static void CG_BuySkin(int code,long elementid,bool needWait = true)
    {
        msgWriter = ObtainWriter(13068);
        // CG_BuySkin writes code before elementid, while CG_UseSkin writes elementId before code.
        // A shared helper for the two would have to keep each order.
        msgWriter.writeInt(code);
        msgWriter.writeLong(elementid);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 使用皮肤
    /// </summary>
    public static void CG_UseSkin(long elementId,int code,bool needWait = true)
    {
        msgWriter = ObtainWriter(13070);
        msgWriter.writeLong(elementId);
        msgWriter.writeInt(code);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 变身
    /// </summary>
    public static void CG_ReplaceElement(long elementId,int code,int type,DefenseInfo defenseInfoList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13072);
        // The id, code and type come first, and the DefenseInfo data is appended by its own Write
        // call, so the layout is the last payload item before the trailing short.
        msgWriter.writeLong(elementId);
        msgWriter.writeInt(code);
        msgWriter.writeInt(type);
        defenseInfoList.Write(msgWriter);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 拉取回放
    /// </summary>
    public static void CG_GetDefenseRecordSolution(long id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13074);
        msgWriter.writeLong(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 更新战斗力
    /// </summary>
    public static void CG_UpdateAtt(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13083);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 更新引导进度
    /// </summary>
    public static void CG_UpdateGuideState(int guideState,bool needWait = true)
    {
        msgWriter = ObtainWriter(13085);
        // guideState is sent as a single int, with no range check here.
        msgWriter.writeInt(guideState);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 查看被进攻记录
    /// </summary>
    public static void CG_SeeAttackedRecord(List<long> recordList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13087);
        int i;
        // This uses the same count-then-elements shape as the other lists, but each element goes
        // out with writeLong. An empty list sends only the count 0, and a null list throws at
        // Count before SendPackage.
        int count = recordList.Count;
        msgWriter.writeInt(count);
        for (i = 0; i < count; i++)
        {
            msgWriter.writeLong(recordList[i]);
        }
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 获取被进攻提醒队列
    /// </summary>
    public static void CG_GetAttackedRemindList(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13111);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 查询我的布局
    /// </summary>
    public static void CG_AIInfo(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13093);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 查询角色信息
    /// </summary>
    public static void CG_RoleInfo(bool needWait = true)
    {
        // There is no payload and no role id, unlike CG_Get_RoleInfo.
        msgWriter = ObtainWriter(13099);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public static void CG_Refresh(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13101);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 获取好友战报
    /// </summary>
    public static void CG_GetOtherDefenseRecordList(long uid,int state,bool needWait = true)
    {
        msgWriter = ObtainWriter(13103);
        msgWriter.writeLong(uid);
        // The state int is the same kind of field that CG_GetDefenseRecordList sends, here
        // preceded by the uid.
        msgWriter.writeInt(state);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 尝试好友战报回放
    /// </summary>
    public static void CG_GetOtherDefenseRecordSolution(long id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13105);
        // This has the same single-long shape as CG_GetDefenseRecordSolution, with a different
        // ObtainWriter number.
        msgWriter.writeLong(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 记录长按操作是阅读还是跳过
    /// </summary>
    public static void CG_SaveLongPress(int code,bool needWait = true)
    {
        msgWriter = ObtainWriter(13107);
        // code is written as one int, with no other context.
        msgWriter.writeInt(code);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 举报
    /// </summary>
    public static void CG_Report(int code,long reportedUid,long beReportedUid,string reportedType,string report,long logId,bool needWait = true)
    { 
        msgWriter = ObtainWriter(13109);
        // The order is code, reportedUid, beReportedUid, the two strings, then logId. The two uids
        // are adjacent writeLong values, so swapping them at a call site would not change the
        // message shape.
        msgWriter.writeInt(code);
        msgWriter.writeLong(reportedUid);
        msgWriter.writeLong(beReportedUid);
        msgWriter.writeUTF(reportedType);
        msgWriter.writeUTF(report);
        msgWriter.writeLong(logId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 结束强制引导后自动保存
    /// </summary>
    public static void CG_ForceSaveLayout(DefenseInfo defenseInfoList,bool needWait = true)
    {
        msgWriter = ObtainWriter(13112);
        // The DefenseInfo data is the whole payload, written the same way as in CG_FinishAdvanced
        // and CG_SaveModifyMapId.
        defenseInfoList.Write(msgWriter);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// PVE 信息
    /// </summary>
    public static void CG_Pve_Info(int type,bool needWait = true)
    {
        msgWriter = ObtainWriter(13114);
        // type is the only field, written as an int.
        msgWriter.writeInt(type);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 获取布局
    /// </summary>
    public static void CG_Pve_Plan(int type,int id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13124);
        // PVE requests identify their target by the int pair type and id, rather than by the long
        // uid that the PVP battle requests use.
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 战斗开始
    /// </summary>
    public static void CG_Pve_Begin(int type,int id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13116);
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 再战一局
    /// </summary>
    public static void CG_Pve_Again(int type,int id,bool needWait = true) 
    {
        msgWriter = ObtainWriter(13118);
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 战斗胜利
    /// </summary>
    public static void CG_Pve_Win(int type,int id,int star,List<byte> steps,bool needWait = true)
    {
        msgWriter = ObtainWriter(13120);
        // This uses the same step encoding as CG_WinBattle, but with type, id and star before it
        // instead of uid and star.
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeInt(star);
        int i;
        int count = steps.Count;
        msgWriter.writeInt(count);
        for (i = 0; i < count; i++)
        {
            msgWriter.writeByte(steps[i]);
        }
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 领取星级奖励
    /// </summary>
    public static void CG_Pve_StarReward(int type,int boxId,bool needWait = true)
    {
        msgWriter = ObtainWriter(13122);
        // boxId follows type, both as ints.
        msgWriter.writeInt(type);
        msgWriter.writeInt(boxId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 双倍卡
    /// </summary>
    public static void CG_Pve_DoubleCar(int type,int id,int star,bool needWait = true)
    {
        msgWriter = ObtainWriter(13126);
        // star is written after type and id, with no step list after it, unlike CG_Pve_Win.
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeInt(star);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 获取角色信息
    /// </summary>
    public static void CG_Get_RoleInfo(long roleId,bool needWait = true)
    {
        msgWriter = ObtainWriter(13128);
        // roleId is the whole payload.
        msgWriter.writeLong(roleId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 留言
    /// </summary>
    public static void CG_LeaveMessage(int leaveMessage,long logId,long targetId,bool needWait = true)
    {
        msgWriter = ObtainWriter(13130);
        // leaveMessage is written as an int, not a string, followed by logId and targetId as
        // longs.
        msgWriter.writeInt(leaveMessage);
        msgWriter.writeLong(logId);
        msgWriter.writeLong(targetId);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 拉取回放
    /// </summary>
    public static void CG_Pve_SeeSolution(int type,int id,bool needWait = true)
    {
        msgWriter = ObtainWriter(13132);
        // This has the same type-and-id payload as CG_Pve_Plan, CG_Pve_Begin and CG_Pve_Again;
        // only the ObtainWriter number tells them apart.
        msgWriter.writeInt(type);
        msgWriter.writeInt(id);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }

    /// <summary>
    /// 赛季信息
    /// </summary>
    public static void CG_Season(bool needWait = true)
    {
        // There is no payload; only the trailing short follows ObtainWriter.
        msgWriter = ObtainWriter(13134);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
}
