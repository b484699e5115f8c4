/*
 * Caches guild data for the client: recommended and searched guilds, the player's own guild info
 * and roles, the join-request review list, owned icons, settings and the guild box state. Each
 * server callback replaces or edits one of these caches and adjusts red points for applicants and
 * the box. Most callbacks then ask whichever guild views are open to redraw. Table-backed lists,
 * namely guild icons and the box integral and reward settings, load lazily on first use. The
 * player's guild id comes from UserModel, and GetGuildInfoBack uses it to sort incoming guild info
 * into MyUnionInfo or OtherUnionInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnionModel : Singleton<UnionModel> {
	List<GuildInfo> recommendList;
	List<GuildRoleInfo> checkList;
	List<TGuildPhoto> iconList;
	List<int> ownerIconList;

	/// <summary>
	/// Setting group 37: count is a box level and consume holds that level's integral as text.
	/// </summary>
	List<TSelfNumberSetting> integralList;
	/// <summary>
	/// Setting group 38: count is a box level and consume holds ':'-separated entries, one per map
	/// level, each read after its '#'.
	/// </summary>
	List<TSelfNumberSetting> rewardList;

	/// <summary>
	/// Open level read from constant row 93 and cached; 0 means it has not been read yet.
	/// </summary>
	int _UnionOpenLv;
	public UnionModel() {
		Init();
	}

	/// <summary>
	/// Resets the lists, the searched and own guild info and the cached open level; the table lists
	/// reload on next use. OtherUnionInfo, box info and the join settings keep their values.
	/// </summary>
	public void Init(){
		recommendList = new List<GuildInfo>();
		checkList = new List<GuildRoleInfo>();
		iconList = new List<TGuildPhoto>();
		ownerIconList = new List<int>();
        integralList = new List<TSelfNumberSetting>();
        rewardList = new List<TSelfNumberSetting>();

        UnionInfoBySearch = null;
        MyUnionInfo = null;
		_UnionOpenLv = 0;
	}

	void InitIconList ()
	{
        // Appends every TGuildPhoto row; callers invoke it only while iconList is empty, so rows
        // are not added twice.
        TGuildPhoto[] tData = TGuildPhotoManager.Instance.GetAllItem();
		iconList.AddRange(tData);
	}

    void InitIntegralList()
    {
        integralList.AddRange(TSelfNumberSettingMgr.Instance.GetAllItemList(37));
    }

    void InitRewardList()
    {
        rewardList.AddRange(TSelfNumberSettingMgr.Instance.GetAllItemList(38));
    }

	/// <summary>
	/// 请求推荐列表回调
	/// </summary>
	/// <param name="info"></param>
	public void RecommendListCall(List<GuildInfo> info){
		// Replaces the cached recommendations with the reply's guilds.
		recommendList.Clear();
		recommendList.AddRange(info);
	}

	/// <summary>
	/// 搜索公会回调
	/// </summary>
	/// <param name="info"></param>
	public void BackSingleUnion(GuildInfo info){
		UnionInfoBySearch = info;
	}
	/// <summary>
	/// 创建公会回调
	/// </summary>
	/// <param name="unionID"> </param>
	public void CreateUnionBack(long unionID){
	}

	/// <summary>
	/// 获取公会信息回调
	/// </summary>
	/// <param name="info"></param>
	public void GetGuildInfoBack(GC_Guild_Info_Msg info){
        // Info whose id equals the player's guild id becomes MyUnionInfo and any other goes to
        // OtherUnionInfo, so viewing another guild does not overwrite the player's own.
        if (info.info.id == MyUnionID)
        {
            MyUnionInfo = info;
        }
        else
        {
            OtherUnionInfo = info;
        }
	}

	/// <summary>
	/// 修改角色所属职务成功回调
	/// </summary>
	public void ChangeUnionJobCall(long uid, int job){
		if(CurRoleList == null || CurRoleList.Count < 0){
			return;
		}
		// Updates the member's position by id in MyUnionInfo's role list; an unknown id changes
		// nothing, but open pages still refresh.
		int pos = CurRoleList.FindIndex(t=>t.id == uid);
		if(pos >= 0){
			CurRoleList[pos].position = job;
		}
		RefreshCurOpenPage();
	}

    /// <summary>
    /// 申请加入公会回调
    /// </summary>
    public void ApplyJoinUnionCall(long unionID,bool needRefresh)
    {
        // Open pages redraw only when the caller asks for it.
        if(needRefresh){
        RefreshCurOpenPage();
        }
    }

    /// <summary>
    /// 公会审核列表信息回调
    /// </summary>
    public void UnionCheckListCall(List<GuildRoleInfo> roleList)
    {
        // Replaces the review list and adds one UnionCheck red point per applicant id.
        checkList.Clear();
        checkList.AddRange(roleList);
        CheckUnionCheckRedPt();
    }

	/// <summary>
	/// 被T出公会回调
	/// </summary>
	public void UnionOutCall(long uid){

		// Removes the member from the cached role list and redraws only when that list has
		// entries.
		if(MyUnionInfo != null && MyUnionInfo.roleList != null && MyUnionInfo.roleList.Count > 0){
		    MyUnionInfo.roleList.RemoveAll(t=>t.id == uid);
            RefreshCurOpenPage();
		}
	}

	/// <summary>
	/// 审核公会申请成功回调
	/// </summary>
	/// <param name="uid">Uid.</param>
	public void UnionCheckCallBack(long uid){
		// Drops the reviewed applicant and that applicant's red point; with an empty review list
		// nothing happens.
		if(checkList != null && checkList.Count >0){
		    checkList.RemoveAll(t=>t.id == uid);
            RedPointModel.Instance.ReMoveRedPt(RedPointType.UnionCheck, uid);
            RefreshCurOpenPage();

		}
	}

	/// <summary>
	/// 刷新人数红点
	/// </summary>
    public void UnionCheckListRedPt()
    {
        // Adds a UnionCheck red point with key 0, separate from the per-applicant keys set in
        // CheckUnionCheckRedPt.
        RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.UnionCheck, 0);
    }

    void CheckUnionCheckRedPt()
    {
        foreach (GuildRoleInfo item in checkList)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.UnionCheck, item.id);
        }
    }

	/// <summary>
	/// 修改名称回调
	/// </summary>
	/// <param name="unionNama"></param>
	public void UnionChangeName(string unionNama){
		// Writes the new name into MyUnionInfo's guild info, so MyUnionInfo must be set, as
		// CurUnionInfo is null otherwise.
		CurUnionInfo.name = unionNama;
		RefreshCurOpenPage();
	}

	/// <summary>
	/// 修改图标回调
	/// </summary>
	/// <param name="unionPicID"></param>
	public void UnionChangeIcon(string unionPicID){
		CurUnionInfo.pic = unionPicID;
		RefreshCurOpenPage();
	}


	/// <summary>
	/// A unionID or myJob of 0 leads only to a guild-page refresh; otherwise the player's own
	/// position is updated and open pages refresh with needNet true.
	/// </summary>
	public void UnionRoleChangeCall(long unionID, int myJob){
		if(unionID == 0){
			RefreshUnionView();
			return;
		}else{
			if(myJob == 0){
				RefreshUnionView();
				return;
			}else{
				ChangeJob(UserModel.Instance.UserId, myJob);
				RefreshCurOpenPage(true);
			}
		}
	}

    public void UnionSetting(GC_Guild_Setting_Msg msg)
    {
        // Stores the join settings from the message: cup requirement, review mode and rename
        // count.
        CurNeedCup = msg.cup;
        CurCheckMode = msg.type;
        CurRenameCount = msg.renameCount;
    }

    public void UnionPicList(List<int> list)
    {
        ownerIconList.Clear();
        ownerIconList.AddRange(list);
    }

    /// <summary>
    /// 刷新公会宝箱信息
    /// </summary>
    public void RefreshUnionBoxInfo(GC_Guild_BoxInfo_Msg msg)
    {
        // Keeps the message as the current box info; state 1 adds the box red point, and other
        // states leave existing red points alone.
        CurUnionBoxInfo = msg;
        if (msg.state == 1)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.UnionBox, 0);
        }
    }


	public List<GuildRoleInfo> GetCheckList(){
		return checkList;
	}
	public List<GuildInfo> GetRecommendList(){
		return recommendList;
	}
	/// <summary>
	/// Returns the owned icon ids, not the TGuildPhoto rows held in iconList.
	/// </summary>
	public List<int> GetIconList(){
		return ownerIconList;
	}


	/// <summary>
	/// 搜索出的公会
	/// </summary>
	public GuildInfo UnionInfoBySearch { get; set; }
	/// <summary>
	/// 本帐号公会信息
	/// </summary>
	public GC_Guild_Info_Msg MyUnionInfo { get; set; }
	/// <summary>
	/// 查看公会的信息
	/// </summary>
	public GC_Guild_Info_Msg OtherUnionInfo { get; set; }

	/// <summary>
	/// Role list of the player's own guild, or null before MyUnionInfo is received; edits through
	/// it change MyUnionInfo directly.
	/// </summary>
	public List<GuildRoleInfo> CurRoleList {
        get
        {
            if (MyUnionInfo != null)
            {
                return MyUnionInfo.roleList;
            }
            else
            {
                return null;
            }
        }
	}
	public GuildInfo CurUnionInfo{
		get{
			return MyUnionInfo == null ? null : MyUnionInfo.info;
		}
	}

    /// <summary>
    /// 公会宝箱信息
    /// </summary>
    public GC_Guild_BoxInfo_Msg CurUnionBoxInfo { get; set; }

    public int CurCheckMode { get; set;}

    public int CurNeedCup { get; set; }

    public int CurRenameCount { get; set; }

    /// <summary>
    /// 本帐号公会ID
    /// </summary>
    public long MyUnionID {
        get
        {
            return UserModel.Instance.UserInfo.guild;
        }
    }

    /// <summary>
    /// 本帐号是否有公会
    /// </summary>
    public bool HaveUnion {
		get {
            // A guild id above zero means the player belongs to a guild.
            return UserModel.Instance.UserInfo.guild > 0;
		}
	}
	public int MaxPeople{
		get {
			// Parsed from constant row 83 on every read; int.Parse throws on non-numeric text.
			return int.Parse(TCommonConstantHorizManager.Instance.GetItem(83).value);
		}
	}

	public int CreateMoney{
		get {
			return int.Parse(TCommonConstantHorizManager.Instance.GetItem(80).value);
		}
	}


	/// <summary>
	/// 获取我的role职位
	/// </summary>
	/// <returns></returns>
	public UnionJobType GetMyJob(){
        if (CurRoleList == null || CurRoleList.Count < 0)
        {
            return UnionJobType.Member;
		}
        // Finds the player's entry by UserId; with no role list the result is Member, and with no
        // matching entry position 0 is cast.
        int pos = CurRoleList.FindIndex(t => t.id == UserModel.Instance.UserId);
		return (UnionJobType)(pos >= 0 ? CurRoleList[pos].position : 0);
	}

	/// <summary>
	/// 修改唯一对象职位
	/// </summary>
	/// <param name="uid"></param>
	/// <param name="job"></param>
	public void ChangeJob(long uid, int job){
		// Same lookup as ChangeUnionJobCall but without redrawing; does nothing when the role list
		// is null or empty.
		if(CurRoleList == null || CurRoleList.Count <= 0){
			return;
		}
		int pos = CurRoleList.FindIndex(t=> t.id == uid);
		if(pos >= 0){
			CurRoleList[pos].position = job;
		}
	}

	/// <summary>
	/// 根据数值获取职位名称
	/// </summary>
	/// <param name="post">Post.</param>
	public string GetJobNameByPost(int post){
		// Positions outside the three listed jobs return an empty string.
		string str = string.Empty;
        switch ((UnionJobType)post)
        {
            case UnionJobType.CDR:
                str = StrUtil.GetText("会长");
                break;
            case UnionJobType.Deputy:
                str = StrUtil.GetText("副会长");
                break;
            case UnionJobType.Member:
                str = StrUtil.GetText("成员");
                break;
            default:
                break;
        }
		return str;
	}

	public List<TGuildPhoto> GetUnionIconList(){
		// Loads the icon table the first time it is needed.
		if(iconList.Count <= 0){
			InitIconList();
		}
		return iconList;
	}

	public TGuildPhoto GetUnionIconByID(int iconID) {
		if(iconList.Count <= 0){
			InitIconList();
		}
		TGuildPhoto icon;
		// Icon id 0 yields a new placeholder with the no-team preset instead of a table lookup;
		// any other id gives null when no row matches.
		if (iconID == 0)
        {
            icon = new TGuildPhoto
            {
                picturePreset = "info_noTeam_icon"
            };
        }
        else
        {
            icon = iconList.Find(t => t.id == iconID);
		}
		return icon;
	}

    public string GetCurUnionIcon(){
        // Returns the preset of the current guild's icon, or the no-team preset when no own guild
        // info is held.
        return GetCurUnionIconInfo().picturePreset;
	}

    public TGuildPhoto GetCurUnionIconInfo()
    {
        // pic is stored as text and parsed to an icon id; missing guild info maps to id 0 and so
        // to the placeholder.
        return GetUnionIconByID(CurUnionInfo == null ? 0 : int.Parse(CurUnionInfo.pic));
	}



	public bool CheckIconIsOwner(int iconID){
		return ownerIconList.Contains(iconID);
	}


    public int GetBoxIntegralByLv(int lv)
    {
        if (integralList.Count <= 0)
        {
            InitIntegralList();
        }

        // The level must have a row in group 37, because consume is read from the row that is
        // found.
        TSelfNumberSetting tSelfNumSetting = integralList.Find(t => t.count == lv);
        return int.Parse(tSelfNumSetting.consume);
    }

    /// <summary>
    /// 得到宝箱最大等级
    /// </summary>
    /// <returns></returns>
    public int BoxMaxLv()
    {
        // Scans for the highest count; returns 0 when the group has no rows.
        int lastLv = 0;
        if (integralList.Count <= 0)
        {
            InitIntegralList();
        }
        foreach(TSelfNumberSetting listTSNS in integralList)
        {
            if (lastLv < listTSNS.count)
            {
                lastLv = listTSNS.count;
            }
        }
        return lastLv;
    }

    /// <summary>
    /// 获得显示的奖章奖励
    /// </summary>
    /// <returns></returns>
    public List<ShowItemInfo> GetShowBoxReward()
    {
        if (rewardList.Count <= 0)
        {
            InitRewardList();
        }
        // Requires CurUnionBoxInfo to have been set by RefreshUnionBoxInfo.
        int boxLv = CurUnionBoxInfo.level;
        int heroHeroLv = UserModel.Instance.MapLevel;

        TSelfNumberSetting tSelfNumSetting = rewardList.Find(t => t.count == boxLv);
        // For consume "a#x:b#y" and map level 2, this takes the second ':' part "b#y" and then the
        // text after '#', "y"; map level must be at least 1 and within the entry count.
        string rewardStr = tSelfNumSetting.consume.Split(':')[heroHeroLv - 1].Split('#')[1];
        return GameConst.getShowItemInfoByStr(rewardStr);
    }

    /// <summary>
    /// 判断工会功能是否开启
    /// </summary>
    /// <returns></returns>
    public bool UnionCanOpen()
    {
        // Reads the open level once and caches it, since 0 marks it as unread.
        if (_UnionOpenLv == 0)
        {
            _UnionOpenLv = int.Parse(TCommonConstantHorizManager.Instance.GetItem(93).value);
        }
        // Below the open level the player sees an alert naming the required level, and false is
        // returned.
        if (UserModel.Instance.MapLevel < _UnionOpenLv)
        {
            DebugManager.AlertMsg(StrUtil.GetText("{0}阶竞技场解锁公会", _UnionOpenLv), true);
        }
        return UserModel.Instance.MapLevel >= _UnionOpenLv;
    }

    /// <summary>
    /// 根据自己的Job返回权限列表
    /// </summary>
    public List<PopupType> GetPopupByJob(UnionJobType targetJob)
    {
        // Chooses the permission source by the player's own job; any other job returns null.
        switch (GetMyJob())
        {
            case UnionJobType.CDR:
                return PopupMgr.Instance.GetCDRPower(targetJob);
            case UnionJobType.Deputy:
                return PopupMgr.Instance.GetDeputyPower(targetJob);
            case UnionJobType.Member:
                return PopupMgr.Instance.GetMemberPower(targetJob);
        }
        return null;
    }

    public List<PopupType> GetMySelfPower()
    {
        // Deputies and members get only the quit option; any other job, including CDR, gets null.
        switch (GetMyJob())
        {
            case UnionJobType.Deputy:
                return new List<PopupType> { PopupType.QuitUnion };
            case UnionJobType.Member:
                return new List<PopupType> { PopupType.QuitUnion };
            default:
                return null;
        }
    }

    public void RefreshUnionView()
    {
        // Only page 1 of the center view is redrawn, and only when the view is open.
        if (UnionCenterView.Instance.IsOpen && UnionCenterView.Instance.CurShowPage == 1)
        {
            UnionCenterView.Instance.RefreshContent(1);
        }
    }

    public void RefreshCenterCurPage(bool needNet = false)
    {
        if (UnionCenterView.Instance.IsOpen && UnionCenterView.Instance.CurShowPage == 1)
        {
            UnionCenterView.Instance.RefreshCurOpenPage(needNet);
        }
    }

	/// <summary>
	/// Asks each open guild view to redraw: review list, management view, then the center view's
	/// page 1 when shown; needNet reaches only the center view.
	/// </summary>
	public void RefreshCurOpenPage(bool needNet = false)
    {
        RefreshCheckView();
        RefreshUnionMgrView();
        RefreshCenterCurPage(needNet);
	}
    public void RefreshCheckView()
    {
        if (UnionCheckListView.Instance.IsOpen)
        {
            UnionCheckListView.Instance.RefreshContent();
        }
    }

    void RefreshUnionMgrView()
    {
        if (UnionMgrView.Instance.IsOpen)
        {
            UnionMgrView.Instance.RefreshIconAndName();
        }
    }
}
