/*
 * Central singleton for activities. The constructor runs Init, which allocates the collections
 * that every ActivityModel part uses. InitData builds the button dictionary from the summary
 * table, replaces the server activity list and raises red points. The other parts call
 * CheckActiveIsOpen and SetBtnState to sync their own buttons. getAllActiveList returns the
 * buttons of open activities for display.
 */
using System.Collections.Generic;

public partial class ActivityModel : Singleton<ActivityModel> {

	/// <summary>
	/// Replaced by InitData; CheckActiveIsOpen, CheckActiveState, checkActiveRedPt and GetLeftTime
	/// all read it.
	/// </summary>
	private List<Activity> _activityList;

	/// <summary>
	/// Init sets this to true and SetBtnState clears it after queuing the activity center panel, so
	/// the panel is queued at most once per Init.
	/// </summary>
	private bool isInit = true;//活动列表界面只初始化一次

	public List<TActivityBtnState> allActive;//按钮
	public List<TActivityDaySignIn> _everyActive;//每日签到每天
    public Dictionary<int, TActivityBtnState> _activeBtnDict; // (key:act_summary id), value

	public ActivityModel()
	{
		Init();
	}

	public List<Activity> ActivityList
	{
		get
		{
			return _activityList;
		}
	}

	public bool IsLotteryPlaying { get; set; }

	/// <summary>
	/// The collections are replaced, not cleared, so the emptied button dictionary is rebuilt on
	/// the next InitData.
	/// </summary>
	public void Init()
	{
		isInit = true;
		allActive = new List<TActivityBtnState>();
		_activityList = new List<Activity>();
		dayRechageList = new List<ActivityStateBean>();
		_everyActive = new List<TActivityDaySignIn>();
        _activeBtnDict = new Dictionary<int, TActivityBtnState>();
	}

	public void InitData(GC_Show_Activity_Msg msg)
	{
        // The dictionary must be filled before checkActiveRedPt runs, because SetBtnState only
        // flags entries already present.
        InitActiveBtnDict();
		_activityList.Clear();
		_activityList.AddRange(msg.activityList);

        checkActiveRedPt();
	}

    private void InitActiveBtnDict()
    {
        // A non-empty dictionary is kept as is, so it is built once per Init; Add throws if the
        // summary table repeats an ID.
        if (null != _activeBtnDict && _activeBtnDict.Count > 0)
        {
            return;
        }
        for (int i = 0; i < Singleton<TActivitySummaryManager>.Instance.GetAllItem().Length; i++)
        {
            TActivitySummary activitySummary = Singleton<TActivitySummaryManager>.Instance.GetAllItem()[i];
            TActivityBtnState activeBtnState = new TActivityBtnState();
            activeBtnState.summary = activitySummary;
            _activeBtnDict.Add(activitySummary.ID, activeBtnState);
        }
    }

    /// <summary>
    /// 刷新打开的活动页面
    /// </summary>
    public void RefreshCurOpenView()
    {
        if (ActiveCenterView.Instance != null && ActiveCenterView.Instance.IsOpen)
        {
            ActiveCenterView.Instance.RefreshCurOpenPage();
        }
    }

    /// <summary>
    /// For an unknown id the flag is skipped, but a true state can still queue the panel; a false
    /// state never touches isInit.
    /// </summary>
    public void SetBtnState(int id, bool state)
    {
        if (_activeBtnDict.ContainsKey(id))
        {
            _activeBtnDict[id].state = state;
        }
        // 活动列表只打开一次
        if (true == state && isInit)
        {
            // 打开活动界面
            Singleton<UIMgr>.Instance.AddQueuePanel(UIPanelName.ActiveCenterView, null);
            isInit = false;
        }
    }

    /// <summary>
    /// 根据id判断活动是否开启
    /// </summary>
    /// <returns></returns>
    public bool CheckActiveIsOpen(int activeId)
    {
        // A missing activity counts as closed; open means isOpen equals 1.
        Activity activeInfo = _activityList.Find(t => t.id == activeId);
        if (null == activeInfo)
        {
            return false;
        }
        return activeInfo.isOpen == 1;
    }

	private bool CheckActiveState(int id)
	{
		int index = _activityList.FindIndex(t => t.id == id && t.isOpen == 1);
		return index >= 0;
	}

    /// <summary>
    /// 按钮列表
    /// </summary>
    /// <param name="sort">是否排序</param>
    /// <returns></returns>
    public List<TActivityBtnState> getAllActiveList(bool sort)
    {
        // Refills and returns the shared allActive list, so a result the caller holds changes on
        // the next call.
        allActive.Clear();
        foreach (var kv in _activeBtnDict)
        {
            if (CheckActiveState(kv.Value.summary.ID))
            {
                allActive.Add(kv.Value);
            }
        }

        if (sort)
        {
            allActive.Sort(sortList);
        }
        return allActive;
    }

	/// <summary>
	/// Flagged buttons sort first, then by ascending summary.sort.
	/// </summary>
	private int sortList(TActivityBtnState a1 , TActivityBtnState a2)
	{
        if (a1.state && !a2.state)
        {
            return -1;
        }
        if (!a1.state && a2.state)
        {
            return 1;
        }
		if(a1.summary.sort > a2.summary.sort)
		{
			return 1;
		}
		else if(a1.summary.sort < a2.summary.sort)
		{
			return -1;
		}
		return 1;
	}

	public string getValueByNum(GoodsType type , int num , bool isRate)
	{
		string rate = isRate ? "%" : string.Empty;
		string showValue = num.ToString();
		if(type == GoodsType.SHIELD || type == GoodsType.PURPLESPIRIT || type == GoodsType.YELLOWSPIRIT)
		{
			// For these types num is read as minutes, so 90 becomes 5400 seconds for formatting.
			// Other types print as is, so num 5 with isRate gives "+5%".
			showValue = TimeUtility.SecondIntToDateStr(num * 60, true);
		}
		return "+" + showValue + rate;
	}

    /// <summary>
    /// 打开活动
    /// </summary>
    public void OpenActive(int activeType)
	{

	}

    public void refrshView()
    {
        if (NewTaskView.Instance.IsOpen)
        {
            NewTaskView.Instance.RefreshCurOpenPage();
        }
    }

    /// <summary>
    /// 检测活动的红点
    /// </summary>
    private void checkActiveRedPt()
    {
        for (int i = 0; i < _activityList.Count; i++)
        {
            if (_activityList[i].red == 1 && _activityList[i].isOpen == 1)
            {
                // The red point type is the activity id times 1000, so id 7 maps to 7000. This
                // loop only raises red points and flags; it clears none.
                Singleton<RedPointModel>.Instance.AddOrUpDateRedPt((RedPointType)(_activityList[i].id * 1000), 0);
                SetBtnState(_activityList[i].id, true);
            }
        }
    }
}
