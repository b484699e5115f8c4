/*
 * Shows new replay log entries as rows of bars. Each row is one entry in DataManager's
 * newReplayLocalDataList and shows the opponent name, the gold lost, the cup change and a 0 to 3
 * star display. Opening the view as a child view fills the rows and then empties that list. The
 * close button goes back to the previous view through ViewManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewLogView : ViewBase
{
    // 关闭按钮
    public GameObject CloseBtn;

    // 对手名字组件
    public UILabel[] AttackNameLabelArray;

    // 扣除金额
    public UILabel[] LostGoldLabelArray;

    // 防守杯数
    public UILabel[] DefendChageCupLabelArray;

    // 回放地面
    public GameObject[] ReplayBarArray;

    // 一星level
    public GameObject[] StarLevel1Array;

    // 二星level
    public GameObject[] StarLevel2Array;

    // 三星level
    public GameObject[] StarLevel3Array;


    // 主动画
    public Animation MainAnimation;

    // 当前对象实例
    private static NewLogView m_instance;

    #region 属性
    public override ViewType viewType
    {
        get
        {
            return ViewType.NewLogView;
        }
    }

    public static NewLogView instance
    {
        get
        {
            return m_instance;
        }
    }
    #endregion

    #region unity回调
    protected override void Awake()
    {
        base.Awake();
        // Awake sets the static instance, so instance returns the NewLogView that awoke last.
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }
    #endregion

    #region 功能函数

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);

        // The rows are rebuilt on every show. Because GetAllUiData empties the source list, a
        // later show with no new data displays no rows.
        GetAllUiData();
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
            return false;

        // This replaces any earlier click handler on CloseBtn, and UnbindUIEventListeners sets it
        // back to null.
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;

        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
    }

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Closing goes back to whichever view ViewManager showed before this one.
        ViewManager.instance.ShowLastView();
    }

    public override void GetAllUiData()
    {
        // Every row is hidden first, so rows from an earlier show stay hidden when the list is
        // shorter this time.
        foreach (var go in ReplayBarArray)
        {
            go.SetActive(false);
        }

        int Count = DataManager.instant.newReplayLocalDataList.Count;
        // Index i is shared by the list and all seven arrays, so the list must hold no more
        // entries than the shortest array.
        for (int i = 0; i < Count; i++)
        {
            ReplayBarArray[i].SetActive(true);
            AttackNameLabelArray[i].text = DataManager.instant.newReplayLocalDataList[i].attackName + "";
            // The value is negated for display, so a defendLostGold of 500 shows as -500.
            LostGoldLabelArray[i].text = -DataManager.instant.newReplayLocalDataList[i].defendLostGold + "";
            DefendChageCupLabelArray[i].text = DataManager.instant.newReplayLocalDataList[i].defendChangeCup + "";
            // Stars fill up in order: level 2 turns on stars 1 and 2 and turns off star 3. A level
            // outside 0 to 3 leaves that row's stars as they were.
            if (DataManager.instant.newReplayLocalDataList[i].replayStarLevel == 0)
            {
                StarLevel1Array[i].SetActive(false);
                StarLevel2Array[i].SetActive(false);
                StarLevel3Array[i].SetActive(false);
            }
            else if (DataManager.instant.newReplayLocalDataList[i].replayStarLevel == 1)
            {
                StarLevel1Array[i].SetActive(true);
                StarLevel2Array[i].SetActive(false);
                StarLevel3Array[i].SetActive(false);
            }
            else if (DataManager.instant.newReplayLocalDataList[i].replayStarLevel == 2)
            {
                StarLevel1Array[i].SetActive(true);
                StarLevel2Array[i].SetActive(true);
                StarLevel3Array[i].SetActive(false);
            }
            else if (DataManager.instant.newReplayLocalDataList[i].replayStarLevel == 3)
            {
                StarLevel1Array[i].SetActive(true);
                StarLevel2Array[i].SetActive(true);
                StarLevel3Array[i].SetActive(true);
            }
        }


        // Replacing the list means each entry is shown once. Later shows list only replays added
        // after this point.
        DataManager.instant.newReplayLocalDataList = new List<ReplayLocalData>();
    }


    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        tweenFinishCount++;
        print("隐藏动画完成数:" + tweenFinishCount);
        // Each hide tween calls this once. Only when the count reaches tweenList.Count does the
        // view finish hiding, and the counter goes back to 0 for the next hide.
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            // An empty args array deactivates the GameObject. Otherwise the first argument is
            // compared to "0" as an object reference to decide whether the object stays active.
            if (args.Length == 0 || args[0] != (object)"0")
            {
                this.gameObject.SetActive(false);
                mIsHided = true;
            }
            HideAttachView();
            // ViewManager is told only after the attached views are hidden.
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }
    #endregion
}
