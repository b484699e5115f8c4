/*
 * Shows a leaderboard panel that fills a scrolling grid of LadderBar rows from
 * DataManager.instant.LadderLocalDataList each time it opens as a child view, and sets a separate
 * bar for the current user. Existing child rows are reused in order, missing rows are instantiated
 * from barPrefab, and extra rows are destroyed. Button handlers are attached and cleared through
 * the ViewBase bind and unbind overrides. When hidden, it waits until every tween in tweenList has
 * finished before deactivating itself and telling ViewManager.
 */
using System.Collections.Generic;
using UnityEngine;


public class LadderView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.LadderView; }
    }

    /// <summary>
    /// Returns whichever LadderView ran Awake most recently, and null before any has.
    /// </summary>
    public static LadderView instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameObject CloseBtn;
    public GameObject WorldRankBtn;
    public GameObject TeamRankBtn;
    public GameObject FreindRankBtn;


    public GameObject barsParent;
    public UIScrollView barsTarget;

    public GameObject barPrefab;
    public GameObject myLadderBar;

    public Animation MainAnimation;


    private List<LadderLocalData> LadderViewDataList = new List<LadderLocalData>();

    private static LadderView m_instance;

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
        base.BeginShowViewAsChildView(parentView, isAddDepth);

        // Rebuilds the rows on every show, so the grid reflects the current list contents.
        GetAllUiData();
        Notification.Push<string>(NotificationType.Sounds, 1, "scene music01");

    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        // Assigning onClick replaces any earlier handler instead of adding another, so binding
        // twice does not double-fire.
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(WorldRankBtn).onClick = OnClickWorldRankBtn;
        UIEventListener.Get(TeamRankBtn).onClick = OnClickTeamRankBtn;
        UIEventListener.Get(FreindRankBtn).onClick = OnClickFreindRankBtn;
 
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(WorldRankBtn).onClick = null;
        UIEventListener.Get(TeamRankBtn).onClick = null;
        UIEventListener.Get(FreindRankBtn).onClick = null;
    }

    void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Resets the scroll view's position before switching back to the previous view.
        barsTarget.ResetPosition();
        ViewManager.instance.ShowLastView();
    }
    void OnClickWorldRankBtn(GameObject go) {
        PlayBtnClickSound();

    }
    void OnClickTeamRankBtn(GameObject go) {
        PlayBtnClickSound();
        DebugManager.Log("敬请期待！", DebugManager.DEBUG_TYPE.WARNING);

    }
    void OnClickFreindRankBtn(GameObject go) {
        PlayBtnClickSound();
        DebugManager.Log("敬请期待！", DebugManager.DEBUG_TYPE.WARNING);

    }



    public override void GetAllUiData()
    {
        //判断有没有
        bool finded = true;
        // Uses rank -1 first, so the user's bar keeps -1 if their id never appears in the list.
        myLadderBar.GetComponent<LadderBar>().Init(-1, Singleton<UserModel>.Instance.Name , Singleton<UserModel>.Instance.UserId+string.Empty , Singleton<UserModel>.Instance.Cup + string.Empty);
        for (int i = 0; i < DataManager.instant.LadderLocalDataList.Count; i++)
        {
            // The flag stops later duplicate ids from overwriting the rank; a match at index 0
            // gives rank 1.
            if (finded&&DataManager.instant.LadderLocalDataList[i].id == Singleton<UserModel>.Instance.UserId)
            {
                myLadderBar.GetComponent<LadderBar>().Init(i + 1, Singleton<UserModel>.Instance.Name, Singleton<UserModel>.Instance.UserId + string.Empty, Singleton<UserModel>.Instance.Cup + string.Empty);
                finded = false;
            }

            GameObject thebar = null;
            // Row i is reused only if barsParent already has at least i+1 children.
            if (barsParent.transform.childCount > i)
            {
                thebar = barsParent.transform.GetChild(i).gameObject;
            }

            if (thebar != null)
            {
                // ChangeVaules takes no rank, so a reused row keeps the rank i+1 it was given by
                // Init when it was created at this index.
                thebar.GetComponent<LadderBar>().ChangeVaules(DataManager.instant.LadderLocalDataList[i].uname, DataManager.instant.LadderLocalDataList[i].id+string.Empty , DataManager.instant.LadderLocalDataList[i].cup+string.Empty);
            }
            else
            {
                GameObject Bar = (GameObject)Instantiate(barPrefab, new Vector3(1, 1, 1), Quaternion.identity, barsParent.transform);
                // Lets dragging a row scroll barsTarget.
                Bar.GetComponent<UIDragScrollView>().scrollView = barsTarget;
                Bar.GetComponent<LadderBar>().Init(i + 1, DataManager.instant.LadderLocalDataList[i].uname, DataManager.instant.LadderLocalDataList[i].id+string.Empty, DataManager.instant.LadderLocalDataList[i].cup+string.Empty);

            }
        }



        // Walks back from the last child to the list count, so with 12 children and 10 entries,
        // indices 11 and 10 are removed.
        for (int j = barsParent.transform.childCount - 1; j >= DataManager.instant.LadderLocalDataList.Count; j--)
        {
            Transform surplusBar = barsParent.transform.GetChild(j);
            // Detaches the row first because Destroy is deferred, so childCount and the grid
            // reposition below stop counting it at once.
            surplusBar.parent = null;
            Destroy(surplusBar.gameObject);
        }

        // Stores a separate list copy, so later changes to the DataManager list's membership do
        // not alter it.
        LadderViewDataList = new List<LadderLocalData>(DataManager.instant.LadderLocalDataList);
        barsParent.GetComponent<UIGrid>().Reposition();
        barsTarget.ResetPosition();


    }
    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // Called once per finished hide tween, so work happens only when the count reaches
        // tweenList.Count.
        tweenFinishCount += 1;
        print("隐藏动画完成数:" + tweenFinishCount);
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            // Deactivation is skipped only when a first argument is passed and compares equal to
            // "0".
            if (args.Length == 0 || args[0] != "0")
            {
                this.gameObject.SetActive(false);
                mIsHided = true;
            }

            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }

}
