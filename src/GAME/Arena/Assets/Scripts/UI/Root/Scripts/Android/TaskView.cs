/*
 * Drives the task screen: it fills a scrollable list of task bars from the player's task data and
 * a row of activity chests with a progress bar from the task configuration. GetAllUiData runs on
 * each show. It adjusts the pooled TaskBar count to match the data, orders the entries with
 * SortBars, and sets each chest's look from the activity value and the opened-box list. Clicking a
 * chest either previews its rewards through GetAwardTipView or claims it through DataManager,
 * depending on whether the activity target is met. Hiding waits until every hide tween has
 * finished, then runs a one-shot callback.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class TaskView : ViewBase {

    public GameObject CloseBtn;
    public GameObject DayTaskBtn;
    public GameObject ActiveTaskBtn;
    public GameObject SuccessTaskBtn;

    public GameObject barPrefab;

    public UILabel titleLabel;
    public UIButton[] chests;
    public GameObject[] GotTips;
    public GameObject[] NewTips;
    public UISprite[] Levels;
    public UISprite[] chestBGs;
    public UILabel activeValueLabel;
    public UIProgressBar activeProgressBar;
    public UILabel[] TargetsLabel;

    public UIScrollView taskScrollView;
    public UIGrid taskParent;
    public List<TaskBar> bars;

    /// <summary>
    /// Optional callback invoked once when the hide animation finishes, then cleared, so each
    /// assignment fires at most once.
    /// </summary>
    public OnHide OnHideToDo;

    public delegate void OnHide();

    // 动画
    public Animation MainAnimation;

    // single instance

    private static TaskView m_instance;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened TaskView.
    /// </summary>
    public static TaskView instance { get { return m_instance; } }

    // func

    public override ViewType viewType { get { return ViewType.TaskView; } }
    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        // Bars are created and filled with current data before the base show logic runs.
        GetAllUiData();
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        // If the base binding fails, none of this view's listeners are attached.
        if (!base.BindUIEventListeners())
        {
            return false;
        }

        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(DayTaskBtn).onClick = OnClickDayTaskBtn;
        UIEventListener.Get(ActiveTaskBtn).onClick = OnClickActiveTaskBtn;
        UIEventListener.Get(SuccessTaskBtn).onClick = OnClickSuccessTaskBtn;
        for (int i = 0; i < bars.Count; i++)
        {
            TaskBar bar = bars[i];
            // Each task bar's button gets a click handler supplied by TaskDataManager for that
            // bar's task id.
            UIEventListener.Get(bar.taskBtn).onClick = TaskDataManager.instance.GetGoToFuc(bar.id);
        }
        for (int i = 0; i < chests.Length; i++)
        {
            UIEventListener.Get(chests[i].gameObject).onClick = OnClickChest;
        }
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(DayTaskBtn).onClick = null;
        UIEventListener.Get(ActiveTaskBtn).onClick = null;
        UIEventListener.Get(SuccessTaskBtn).onClick = null;
        for (int i = 0; i < bars.Count; i++)
        {
            TaskBar bar = bars[i];
            UIEventListener.Get(bar.taskBtn).onClick = null;
        }
        for (int i = 0; i < chests.Length; i++)
        {
            UIEventListener.Get(chests[i].gameObject).onClick = null;
        }
    }

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Closing returns to the previous view rather than hiding this one directly.
        ViewManager.instance.ShowLastView(new object[0]);
    }

    private void OnClickDayTaskBtn(GameObject go)
    {
        PlayBtnClickSound();
    }

    private void OnClickActiveTaskBtn(GameObject go)
    {
        PlayBtnClickSound();
        DebugManager.Log("敬请期待！", DebugManager.DEBUG_TYPE.WARNING);
    }

    private void OnClickSuccessTaskBtn(GameObject go)
    {
        PlayBtnClickSound();
        DebugManager.Log("敬请期待！", DebugManager.DEBUG_TYPE.WARNING);
    }

    private void OnClickChest(GameObject go)
    {
        PlayBtnClickSound();
        int active = DataManager.instant.homeLocalData.active;
        // The chest index is the sibling index of the chest's parent, so chest containers must
        // stay in config order for it to match 20001 + index.
        int id = go.transform.parent.GetSiblingIndex();
        // Below the chest's activity target, the click only previews rewards; at or above it, the
        // box is claimed.
        if (active < ConfigDataTask.id_taskDic[20001 + id].Active)
        {
            int taskId = 20001 + id;
            int gold_min = 0;
            int gold_max = 0;
            int stone_min = 0;
            int stone_max = 0;
            int diamond_min = 0;
            int diamond_max = 0;
            // The shared award list is cleared first so the preview shows only this chest's
            // rewards.
            DataManager.instant.awards.Clear();
            // Each currency is added to the preview only when its configured max is non-null, so a
            // chest may show one, two or three award entries.
            if (ConfigDataTask.id_taskDic[taskId].Gold_max != null)
            {
                gold_min = TaskDataManager.instance.GetMinGold(taskId);
                gold_max = TaskDataManager.instance.GetMaxGold(taskId);
                AwardData gold = new AwardData();
                gold.Init(AwardData.AwardType.common_coin_icon, gold_max, gold_min, true);
                DataManager.instant.awards.Add(gold);
            }
            if (ConfigDataTask.id_taskDic[taskId].Stone_max != null)
            {
                stone_min = TaskDataManager.instance.GetMinStone(taskId);
                stone_max = TaskDataManager.instance.GetMaxStone(taskId);
                AwardData stone = new AwardData();
                stone.Init(AwardData.AwardType.common_key_icon, stone_max, stone_min, true);
                DataManager.instant.awards.Add(stone);
            }
            if (ConfigDataTask.id_taskDic[taskId].Diamond_max != null)
            {
                diamond_min = TaskDataManager.instance.GetMinDiamond(taskId);
                diamond_max = TaskDataManager.instance.GetMaxDiamond(taskId);
                AwardData diamond = new AwardData();
                diamond.Init(AwardData.AwardType.common_diamond_icon, diamond_max, diamond_min, true);
                DataManager.instant.awards.Add(diamond);
            }
            DataManager.instant.GetAwardTipViewTitle = false;
            ViewManager.instance.ShowChildView(ViewType.GetAwardTipView, true, 1000.0f);
        }
        else
        {
            // Claiming is handed off to DataManager with the zero-based chest index.
            DataManager.instant.GetTaskBoxAward(id);
        }
    }

    public override void GetAllUiData()
    {
        titleLabel.text = DataManager.instant.homeLocalData.ulevel + "阶竞技场宝箱";
        JsonData data = DataManager.instant.taskInfo;

        // The bar pool is grown or shrunk so that there is exactly one TaskBar per task entry.
        if (data.Count != bars.Count)
        {
            AddOrRemoveBars(data.Count - bars.Count);
        }

        List<List<int>> tasks = SortBars(data);
        for (int i = 0; i < tasks.Count; i++)
        {
            bars[i].Init(tasks[i], this);
        }
        for (int i = 0; i < TargetsLabel.Length; i++)
        {
            // Target labels show the Active threshold of config ids 20001, 20002, … in chest
            // order.
            TargetsLabel[i].text = ConfigDataTask.id_taskDic[20001 + i].Active.ToString();
        }
        int current_active = DataManager.instant.homeLocalData.active;
        activeValueLabel.text = current_active.ToString();
        // Progress is measured against the last, and presumably largest, target read back from its
        // label. For example, activity 45 with a final target of 100 gives 0.45, and values above
        // the target are clamped to 1.
        float value = current_active / float.Parse(TargetsLabel[TargetsLabel.Length - 1].text);
        activeProgressBar.value = value > 1 ? 1 : value;
        for (int i = 0; i < chests.Length; i++)
        {
            // Every chest starts disabled with its got-tip hidden; only chests listed in
            // haveOpenBox are re-enabled below, so the list's length must not exceed the chest
            // arrays.
            chests[i].isEnabled = false;
            GotTips[i].SetActive(false);
        }
        List<int> haveOpenBox;
        DataManager.instant.TryParseIntList(DataManager.instant.homeLocalData.haveOpenBox, out haveOpenBox);
        for (int i = 0; i < haveOpenBox.Count; i++)
        {
            chestBGs[i].spriteName = "mission_item2_bg";
            if (haveOpenBox[i] == 0) // 尚未领取的，其中icon根据是否达到领取条件显示两种状态
            {
                chests[i].isEnabled = true;
                // Reaching the target keeps the closed-box sprite but switches to the yellow
                // background and shows the new-tip marker.
                if (current_active >= ConfigDataTask.id_taskDic[20001 + i].Active)
                {
                    chests[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "task_box_close";
                    chests[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                    chestBGs[i].spriteName = "mission_yellow_bg";
                    NewTips[i].SetActive(true);
                }
                else
                {
                    chests[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "task_box_close";
                    chests[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                    NewTips[i].SetActive(false);
                }
                Levels[i].gameObject.SetActive(true);
                Levels[i].spriteName = "box_bg_" + DataManager.instant.homeLocalData.ulevel;
            }
            else // 已领取的（不显示标题），图片显示已领取
            {
                // An opened box shows the open sprite, stays disabled, and hides its level badge
                // and new-tip marker.
                chests[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "task_box_open";
                chests[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                chests[i].isEnabled = false;
                Levels[i].gameObject.SetActive(false);
                NewTips[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 调整条数（仅用于调整，数据处理时要考虑附加逻辑）
    /// </summary>
    /// <param name="dif"></param>
    private void AddOrRemoveBars(int dif)
    {
        // New bars are parented under the grid and tied to the scroll view, so dragging a bar
        // scrolls the list.
        if (dif > 0)
        {
            for (int i = 0; i < dif; i++)
            {
                GameObject go = GameObject.Instantiate(barPrefab, new Vector3(1, 1, 1), Quaternion.identity, taskParent.transform) as GameObject;
                go.GetComponent<UIDragScrollView>().scrollView = taskScrollView;
                TaskBar tb = go.GetComponent<TaskBar>();
                bars.Add(tb);
            }
        }
        else
        {
            for (int i = 0; i < Mathf.Abs(dif); i++)
            {
                // Bars are removed from the front of the list, and their click handlers are
                // detached before destruction.
                UIEventListener.Get(bars[i].taskBtn).onClick = null;
                GameObject.Destroy(bars[i].gameObject);
            }
            bars.RemoveRange(0, Mathf.Abs(dif));
        }

        // The scroll view is reset after a resize so the content starts at the top.
        taskScrollView.ResetPosition();
    }

    /// <summary>
    /// list.Item1：ID；list.Item2: 进度；list.Item3: 是否完成
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private List<List<int>> SortBars(JsonData data)
    {
        List<List<int>> list = new List<List<int>>();
        List<List<int>> ongoingList = new List<List<int>>();
        List<List<int>> unFinishedList = new List<List<int>>();
        List<List<int>> hadGotAwardList = new List<List<int>>();
        for (int i = 0; i < data.Count; i++)
        {
            // Each task entry is read positionally: index 2 is the id, 3 the progress, and 4 the
            // completion flag.
            int id = int.Parse(data[i][2].ToString());
            int progress = int.Parse(data[i][3].ToString());
            int isComplete = int.Parse(data[i][4].ToString());
            // The fill ratio is progress over the configured completion limit. For example,
            // progress 3 with a limit of 5 gives 0.6, so that task counts as unfinished.
            float fill = 1f * progress / ConfigDataTask.id_taskDic[id].Completion_limit;
            // A completion flag of 1 puts the task in the last group, whatever its progress.
            if (isComplete == 1) // 领取奖励
            {
                hadGotAwardList.Add(new List<int> { id, progress, isComplete });
            }
            else
                if (fill >= 1) // 已完成
                {
                    ongoingList.Add(new List<int> { id, progress, isComplete });
                }
                else // 未完成
                {
                    unFinishedList.Add(new List<int> { id, progress, isComplete });
                }
        }
        // The final order is tasks that are complete but not yet flagged first, then unfinished
        // tasks, then flagged ones. Input order is kept within each group.
        list.AddRange(ongoingList);
        list.AddRange(unFinishedList);
        list.AddRange(hadGotAwardList);

        return list;
    }

    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // Each finished hide tween increments the counter, and the remaining steps run only once
        // all tweens in tweenList are done.
        tweenFinishCount++;

        print("隐藏动画完成数:" + tweenFinishCount);

        if (tweenFinishCount == tweenList.Count)
        {
            // The counter is reset so the next hide starts counting from zero.
            tweenFinishCount = 0;
            taskScrollView.ResetPosition();
            // With no arguments the view object is deactivated and marked hidden; a first argument
            // of "0" is meant to leave it active.
            if (args.Length == 0 || args[0] != (object)"0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }
            HideAttachView();
            // The view manager is told only after the attached views are hidden.
            ViewManager.instance.OldViewHideFinish(newView, args);
            if (OnHideToDo != null)
            {
                OnHideToDo();
                // The callback is cleared after it runs, so it does not fire again on a later
                // hide.
                OnHideToDo = null;
            }
        }
    }

}
