/*
 * Holds the client-side state for daily tasks, activity (liveness) boxes and achievement tasks,
 * which server messages fill and the task views read. InitData(GC_DailyTaskShowInfo_Msg) rebuilds
 * the daily task list and the claimed-box list from scratch. It then adds red points for claimable
 * tasks and for reachable, unclaimed boxes, keyed by box count plus 100. Later pushes and replies
 * update entries in place through AddTaskInfo and the Refresh methods. Network requests go through
 * NetMsgControl, and their success callbacks clear the matching red points. Achievement tasks live
 * in a separate list that drops claimed entries outside a table-driven display set and is sorted
 * by status, then task id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class TaskModel : Singleton<TaskModel> {
    
    /// <summary>
    /// Current activity points, set from the show-info and receive-reward messages; InitBoxRedPt
    /// and CanGetBoxReward compare box thresholds against it.
    /// </summary>
    public int liveness;
    /// <summary>
    /// Ids of boxes already claimed, copied from the server snapshot and extended by
    /// RefreshBoxState without duplicates; CanGetBoxReward matches them against a setting's count.
    /// </summary>
    List<int> _livenessBoxs;
    List<TaskInfo> _dailyTaskList;
    List<ShowItemInfo> _livenessBoxList;
    List<ShowItemInfo> _rewardList;

    /// <summary>
    /// Box settings from TSelfNumberSetting group 1: each entry's count serves as the box id and
    /// its consume text parses to the activity that box needs.
    /// </summary>
    List<TSelfNumberSetting> BoxList;


    /// <summary>
    /// Map level taken from the achievement list message; it is only stored here.
    /// </summary>
    int achieveLv;
    List<DailyTaskInfo> achieveTaskList = new List<DailyTaskInfo>();
    /// <summary>
    /// Builds the daily lists and loads box settings at creation, so the getters and red point
    /// passes have lists to work on before any server message arrives.
    /// </summary>
    public TaskModel()
    {
        InitTaskModel();
    }

    private GC_DailyTaskShowInfo_Msg DailyTaskMsg { get; set; }

    /// <summary>
    /// Returns maplv from the last show-info message, so InitData(GC_DailyTaskShowInfo_Msg) must
    /// have stored one before this is read.
    /// </summary>
    public int BoxLadder{
		get{
			return DailyTaskMsg.maplv;
		}
	}

    /// <summary>
    /// 已领奖的宝箱
    /// </summary>
    public List<int> livenessBoxs {
        get {
            return _livenessBoxs;
        }
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public List<TaskInfo> dailyTaskList {
        // Sorts the stored list in place with sortList on every read, so callers get the list
        // object itself in claimable, in-progress, claimed order.
        get {
            _dailyTaskList.Sort (sortList);
            return _dailyTaskList;
        }
    }

    /// <summary>
    /// 宝箱内奖励列表
    /// </summary>
    public List<ShowItemInfo> livenessBoxList{
        get {
            return _livenessBoxList;
        }
    }

    /// <summary>
    /// 领取到的奖励
    /// </summary>
    public List<ShowItemInfo> rewardList {
        get {
            return _rewardList;
        }
    }

    /// <summary>
    /// Replaces the achievement display-id list with an empty one, so InitLastTaskList reloads it
    /// from the table on its next call.
    /// </summary>
    public void Init()
    {
        lastTask = new List<int>();
    }

    /// <summary>
    /// Replaces the daily task and claimed-box lists with new empty ones and reloads box settings
    /// from group 1; InitData calls it first so entries from an older snapshot never mix with the
    /// new one.
    /// </summary>
    public void InitTaskModel()
    {
        _livenessBoxs = new List<int>();
        _dailyTaskList = new List<TaskInfo>();
        BoxList = TSelfNumberSettingMgr.Instance.GetAllItemList(1);
    }

    /// <summary>
    /// 初始化每日任务数据
    /// </summary>
    public void InitData(GC_DailyTaskShowInfo_Msg msg)
    {
        InitTaskModel();
        DailyTaskMsg = msg;

        liveness = msg.liveness;
        // Claimed ids are copied before the red point passes, because InitBoxRedPt skips any box
        // found here.
        _livenessBoxs.AddRange(msg.livenessBoxs);
        foreach (DailyTaskInfo tInfo in msg.dailyTaskList)
        {
            AddTaskInfo(tInfo);
        }
        InitRedPt();            //初始化奖章红点
        InitBoxRedPt();         //初始化宝箱红点
    }

    public void AddTaskInfo(DailyTaskInfo item)
    {
        // Matches on task id: a known task only has its server info swapped and keeps its
        // TDailyTask row, while a new task gets its row looked up from the table by id.
        int pos = _dailyTaskList.FindIndex((TaskInfo t) => t.Info.taskid == item.taskid);
        if (pos >= 0)
        {
            _dailyTaskList[pos].Info = item;
        }
        else
        {
            TaskInfo taskInfo = new TaskInfo();
            TDailyTask tTask = TDailyTaskManager.Instance.GetItem(item.taskid);
            taskInfo.Info = item;
            taskInfo.TTask = tTask;
            _dailyTaskList.Add(taskInfo);
        }
    }

    public void InitRedPt()
    {
        foreach (TaskInfo tInfo in _dailyTaskList)
        {
            // Status 1 marks a finished task whose reward is not yet taken; each such task gets a
            // red point keyed by its own id.
            if (tInfo.Info.status == 1)
            {
                RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Task, tInfo.Info.taskid);
            }
        }
    }

    public void InitBoxRedPt()
    {
        foreach (TSelfNumberSetting item in BoxList)
        {
            // consume holds the required activity as text; int.Parse throws if it is not a number.
            int neednum = int.Parse(item.consume);


            // Boxes needing more activity than held get no red point; e.g. with liveness 40, a box
            // needing 60 is skipped while one needing 30 goes on to the claimed check.
            if (neednum > liveness)
            {
                continue;
            }

            if (CanGetBoxReward(item.count, neednum))
            {
                // Box red point keys are count + 100 under the same Task type as task red points,
                // e.g. box 2 gets key 102; sendGetBoxRewardToServer removes the same key after a
                // claim.
                RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Task, item.count + 100);
            }
        }
    }

    /// <summary>
    /// 宝箱奖励返回
    /// </summary>
    public void InitData(GC_DailyTaskLivenessBox_Msg msg)
    {
        // Replaces the box contents list with the items from the box-info reply.
        _livenessBoxList = new List<ShowItemInfo>();
        _livenessBoxList.AddRange(msg.itemInfoList);
    }

    /// <summary>
    /// 领取奖励返回
    /// </summary>
    public void InitData(GC_DailyTaskReceiveReward_Msg msg)
    {
        _rewardList = new List<ShowItemInfo>();
        // The new activity total is stored before InitBoxRedPt runs, because that pass compares
        // box thresholds against it; the pass only adds red points.
        liveness = msg.liveness;
        _rewardList.AddRange(msg.itemInfoList);
        InitBoxRedPt();
    }


    /// <summary>
    /// 任务完成推送
    /// </summary>
    public void RefreshData(GC_DailyTaskFinishPush_Msg msg)
    {
        // Merges the pushed task into the list, then adds a red point only when it arrives
        // claimable.
        AddTaskInfo(msg.dailyTask);
        if (msg.dailyTask.status == 1)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Task, msg.dailyTask.taskid);
        }
    }

    /// <summary>
    /// 刷新任务状态
    /// </summary>
    public void RefreshTaskState(int taskID)
    {
        int pos = _dailyTaskList.FindIndex((TaskInfo t) => t.Info.taskid == taskID);
        if (pos >= 0)
        {
            // Status 2 marks the reward as taken; the red point is removed even when the id is not
            // in the list.
            _dailyTaskList[pos].Info.status = 2;
        }
        RedPointModel.Instance.ReMoveRedPt(RedPointType.Task, taskID);
    }

    /// <summary>
    /// 刷新宝箱状态
    /// </summary>
    public void RefreshBoxState(int boxID)
    {
        // Adds the box id once; repeated calls leave a single entry.
        if (!_livenessBoxs.Contains(boxID))
        {
            _livenessBoxs.Add(boxID);
        }
    }

    /// <summary>
    /// 领取任务宝箱奖励
    /// </summary>
    public void sendGetBoxRewardToServer(int BoxId, Action callBack, Action deBack)
    {
        // On success the box red point (BoxId + 100) is removed and callBack runs at most once,
        // since it is set to null after its first call; deBack is handed to the request unchanged.
        NetMsgControl.Instance.RequestDailyTaskLivenessBox(BoxId, () =>
            {
                RedPointModel.Instance.ReMoveRedPt(RedPointType.Task, BoxId + 100);
                if (callBack != null)
                {
                    callBack();
                    callBack = null;
                }
            }, deBack);
    }


    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskID"></param>
    /// <param name="callBack"></param>
    public void GetTaskReward(int taskID, Action callBack = null)
    {
        // On success marks the task claimed through RefreshTaskState, which also clears its red
        // point, then runs the optional callback; no failure callback is passed.
        NetMsgControl.Instance.RequestDailyTaskReceiveReward(taskID, () =>
            {
                TaskModel.Instance.RefreshTaskState(taskID);
                if (callBack != null)
                {
                    callBack();
                }
            }, null);
    }
    /// <summary>
    /// 领取分享奖励
    /// </summary>
    public void SendWXShareToServer()
    {
        // Sends the share-task request with neither a success nor a failure callback.
        NetMsgControl.Instance.RequestWXShareTask(null, null);
    }


    /// <summary>
    /// 对每日任务列表 列进行重新排序显示
    /// 排序规则任务状态（可领取 未完成 已完成）再按优先级排列
    /// </summary>
    public int sortList(TaskInfo d1, TaskInfo d2)
    {
        // Orders by status group: 1 (claimable) first, then 0, then 2, and any other status last;
        // within a group a lower TTask.sort comes first. E.g. statuses 2, 1, 0 sort to 1, 0, 2.
        // The tie-break reads TTask, so both entries need their table row.
        if (d1.Info.status == 1 && d2.Info.status != 1)
        {
            return -1;
        }
        else if (d1.Info.status != 1 && d2.Info.status == 1)
        {
            return 1;
        }
        else if (d1.Info.status == 0 && d2.Info.status != 0)
        {
            return -1;
        }
        else if (d1.Info.status != 0 && d2.Info.status == 0)
        {
            return 1;
        }
        else if (d1.Info.status == 2 && d2.Info.status != 2)
        {
            return -1;
        }
        else if (d1.Info.status != 2 && d2.Info.status == 2)
        {
            return 1;
        }
        else if (d1.TTask.sort < d2.TTask.sort)
        {
            return -1;
        }
        else if (d1.TTask.sort > d2.TTask.sort)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 是否可领取宝箱
    /// </summary>
    public bool CanGetBoxReward(int BoxIdx, int needNum)
    {
        // A box is claimable only when its id is not among the claimed ids and its threshold is
        // within current activity; e.g. liveness 50, need 50, unclaimed gives true.
        Int32 pos = livenessBoxs.FindIndex(t => t == BoxIdx); //已领取的宝箱id的pos
        if (pos < 0 && needNum <= liveness)
        {
            return true;
        }
        return false;

    }


    /// <summary>
    /// 跳转指定页面
    /// </summary>
    public void ToTaskTarget(int condition)
    {
        // needCloseTask starts true, so the task view closes for every condition except Login,
        // Defend and build, including values matching no case.
        bool needCloseTask = true;
        switch ((TaskType)condition)
        {
            case TaskType.Login:
                needCloseTask = false;
                break;
            case TaskType.Defend:
                needCloseTask = false;
                break;
            case TaskType.build:
                needCloseTask = false;
                break;
            case TaskType.Attack:                     //战斗相关
            case TaskType.PerfectWin:
            case TaskType.GetGold:
            case TaskType.MaxCup:
            case TaskType.LadderMaxLv:
                // Battle-type tasks store a close-done callback on the task view: it requests PVE
                // info for the current PVE type and then opens the search view.
                NewTaskView.Instance.OnCloseDoneCallBack = (newTaskPanel) =>
                {
                    NetMsgControl.Instance.RequestPVEInfo(PVEModel.Instance.Type, () =>
                    {
                        UIMgr.Instance.ShowUI(UIPanelName.NewSearchView);
                    });
                };
                break;
            case TaskType.Layout:
                // After the task view closes, switches the home map into edit mode, with the
                // level-up edit flag cleared before the map is rebuilt and the mode changed.
                NewTaskView.Instance.OnCloseDoneCallBack = (newTaskPanel) =>
                {
                    MapModel.Instance.EditType = EditType.Edit;
					DataManager.instant.isLevelUpEdit = false;
                    MapModel.Instance.InitHomeMap();
                    DataManager.instant.TransformMode(TransformModeType.ToEditMode);
                };
                break;
            case TaskType.Watch:
                NewTaskView.Instance.OnCloseDoneCallBack = (newTaskPanel) =>
                {
                    // Requests the first page of defense records, then opens the log view and
                    // gives control back to the home scene once it is shown.
                    NetMsgControl.Instance.RequestGetDefenseRecordList(1, () =>
                    {
                        UIMgr.Instance.ShowUI(UIPanelName.LogView, (panel) =>
                        {
                            HomeMode.instant.canControl = true;
                        });
                    });
                };
                break;
            case TaskType.Share:
                ShareModel.Instance.ShareLink();
                break;
            case TaskType.TotemLv:
                // Creates the arrow tag with id 303 right away, without waiting for the task view
                // to close.
                HomeMode.instant.CreatArrowTag(303);
                break;
            case TaskType.MaxGuard:
                // Opens the guard shop and, once it is shown, refreshes it to the basis guard
                // content.
                UIMgr.Instance.ShowUI(UIPanelName.ShopGuardView, (panel) =>
                    {
                        ShopGuardView.Instance.RefreshContent(GuardType.BasisGuard, true);
                    });
                break;
        }
        if (needCloseTask)
        {
            NewTaskView.Instance.CloseUI();
        }
    }

    public bool BoxIsCanClick { get; set; }






    /// <summary>
    /// 成就系统
    /// </summary>
    List<int> lastTask = new List<int>();


    /// <summary>
    /// Returns the live list, which later messages clear and refill in place.
    /// </summary>
    public List<DailyTaskInfo> GetAchieveTaskList()
    {
        return achieveTaskList;
    }

    /// <summary>
    /// Fills lastTask with the ids of achievement rows whose isShow is 1, but only when it is
    /// empty, so the table is read once until Init replaces the list.
    /// </summary>
    void InitLastTaskList()
    {
        if (lastTask == null || lastTask.Count <= 0)
        {
            TAchiTask[] tList = TAchiTaskManager.Instance.GetAllItem();
            for (int i = 0; i < tList.Length; i++)
            {
                if (tList[i].isShow == 1){
					lastTask.Add(tList[i].id);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the achievement list with the message's tasks, adds red points for claimable ones,
    /// then prunes and sorts it.
    /// </summary>
    public void RefreshAchieveTaskData(GC_AchieveTask_List_Msg msg)
    {
        achieveLv = msg.maplv;
        achieveTaskList.Clear();
        achieveTaskList.AddRange(msg.taskList);
        CheckAchieveRedPt();
        RefreshList();
    }


    void CheckAchieveRedPt()
    {
        foreach (DailyTaskInfo item in achieveTaskList)
        {
            if (item.status == 1)
            {
                RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.AchieveTask, item.taskid);
            }
        }
    }

    public void GetAchieveRewardCallBack(GC_AchieveTask_Reward_Msg msg)
    {
        // Shows the rewards, then takes the message's task list as the new full list, prunes and
        // sorts it, restores red points and redraws the open task page.
        UIMgr.Instance.ShowRewardPanel(RewardFrom.Get, msg.itemInfoList);
        achieveTaskList.Clear();
        achieveTaskList.AddRange(msg.taskList);
        RefreshList();
        CheckAchieveRedPt();
        RefreshCurOpenView();
    }

    public void OnAchieveTaskFinishPush(DailyTaskInfo task)
    {
        Debug.Log(achieveTaskList);
        Debug.Log(achieveTaskList.Count);
        // Replaces the task with the same id or appends it; nothing re-sorts here, so a new entry
        // stays at the end until RefreshList runs.
        int post = achieveTaskList.FindIndex(t => t.taskid == task.taskid);
        if (post >= 0)
        {
            achieveTaskList[post] = task;
        }
        else
        {
            achieveTaskList.Add(task);
        }
        if (task.status == 1)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.AchieveTask, task.taskid);
        }

        RefreshCurOpenView();

    }

    void RefreshCurOpenView()
    {
        // Only an open task view is redrawn.
        if (NewTaskView.Instance.IsOpen)
        {
            NewTaskView.Instance.RefreshCurOpenPage();
        }
    }

    public void RefreshList()
    {
        InitLastTaskList();
        // Drops claimed tasks (status 2) unless their id is in the display set; e.g. claimed task
        // 5 stays only if row 5 has isShow 1.
        achieveTaskList.RemoveAll(t => t.status == 2 && !lastTask.Contains(t.taskid));
        achieveTaskList.Sort(sortAchieveList);
    }


    public int sortAchieveList(DailyTaskInfo d1, DailyTaskInfo d2)
    {
        // Uses the same status order as sortList (1, then 0, then 2, then others), but ties break
        // on ascending taskid instead of a table sort value.
        if (d1.status == 1 && d2.status != 1)
        {
            return -1;
        }
        else if (d1.status != 1 && d2.status == 1)
        {
            return 1;
        }
        else if (d1.status == 0 && d2.status != 0)
        {
            return -1;
        }
        else if (d1.status != 0 && d2.status == 0)
        {
            return 1;
        }
        else if (d1.status == 2 && d2.status != 2)
        {
            return -1;
        }
        else if (d1.status != 2 && d2.status == 2)
        {
            return 1;
        }
        else if (d1.taskid < d2.taskid)
        {
            return -1;
        }
        else if (d1.taskid > d2.taskid)
        {
            return 1;
        }
        return 0;
    }


}

/// <summary>
/// Pairs a task's server state with its TDailyTask row; AddTaskInfo sets both, and sortList reads
/// TTask.sort.
/// </summary>
public class TaskInfo
{
    public DailyTaskInfo Info;
    public TDailyTask TTask;
}
