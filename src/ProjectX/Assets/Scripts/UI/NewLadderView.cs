/*
 * A panel with two tabs, the ladder list and the competition list, each a scrollable grid filled
 * from LadderDataMgr. Init binds the child objects and click handlers. Refresh opens the
 * competition tab when the player has a season level above zero and no guide is showing; otherwise
 * it opens the ladder tab. Opening a tab toggles the tab buttons and pages, refills that grid and
 * scrolls it by an offset computed from the player's progress. During the guide, Update instead
 * eases the ladder scroll bar toward its end and then runs the callback passed to MoveLadder once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewLadderView : APanelBase {
    // 将界面UI组件变量定义在这里 //
    private GameObject Button_Close;
    private GameObject Mask;
    private GameObject btn_Ladder;  //天梯页面按钮
    private GameObject btn_competition; //竞技页面按钮
    private GameObject Ladder;  //天梯页面
    private GameObject Competition; //竞技页面

    private GameObject btn_LadderChoose;    //天梯页面选中
    private GameObject btn_LadderNor;   //天梯页面正常
    private GameObject btn_competitionChoose;   //竞技页面选中
    private GameObject btn_competitionNor;  //竞技页面正常

    private UILabel lb_btn1;
    private UILabel lb_btn2;

    private UIScrollBar bar;

    // 将需要使用的变量定义在这里 //
    private UIGridGroup<NewLadderItem> itemGroup;
    private UIGridGroup<NewMathItem> mathGroup;

    private List<TLadder> itemDataList;
    private List<TMatch> mathList;

    private UIScrollView ladderSv;
    private UIScrollView mathSv;

    private UIWidget LadderWidget;
    private UIWidget mathWidget;

    /// <summary>
    /// The tab that is open now. It is set to None after disable or destroy, so the next click on
    /// either tab is not ignored as already open.
    /// </summary>
    private LadderPageType Page;

    private GameObject RedPt;   //天梯按钮红点

    public NewLadderView() {
        isFilm = true;
    }

    public static NewLadderView Instance {
        get {
            return Singleton<NewLadderView>.Instance;
        }
    }

    public override void Init() {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);
        btn_Ladder = Control("btn_Ladder");
        btn_competition = Control("btn_competition");
        Ladder = Control("Ladder");
        Competition = Control("Competition");
        btn_LadderChoose = UIUtility.Control("choose", btn_Ladder);
        btn_LadderNor = UIUtility.Control("nor", btn_Ladder);
        RedPt = UIUtility.Control("RedPt", btn_Ladder);
        btn_competitionChoose = UIUtility.Control("choose", btn_competition);
        btn_competitionNor = UIUtility.Control("nor", btn_competition);

        lb_btn1 = UIUtility.GetComponent<UILabel>(btn_Ladder.transform, "Label_btn");
        lb_btn2 = UIUtility.GetComponent<UILabel>(btn_competition.transform, "Label_btn");

        itemGroup = new UIGridGroup<NewLadderItem>();
        itemGroup.setObj(UIUtility.Control("grid", Ladder));

        //将滚动列表设为第当前解锁地图位置
        ladderSv = UIUtility.GetComponent<UIScrollView>(Ladder.transform, "Scroll View");
        // One list row; its height is the step used to scroll the ladder list.
        LadderWidget = UIUtility.GetComponent<UIWidget>(ladderSv.transform, "item");
        bar = UIUtility.GetComponent<UIScrollBar>(Ladder.transform, "bar");

        mathGroup = new UIGridGroup<NewMathItem>();
        mathGroup.setObj(UIUtility.Control("grid", Competition));

        mathSv = UIUtility.GetComponent<UIScrollView>(Competition.transform, "Scroll View");
        // The row widget whose height sets the scroll step for the competition list.
        mathWidget = UIUtility.GetComponent<UIWidget>(Competition.transform, "item");

        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(btn_Ladder, OnClick);
        UIUtility.BindClickEvent(btn_competition, OnClick);
        itemGroup.AddEventListener();
    }

    public override void Refresh() {
        base.Refresh();
        // The competition tab comes first only for a player with a season level and outside the
        // guide; during the guide the panel always opens on the ladder.
        if (Singleton<UserModel>.Instance.CurSeasonLv > 0 && !Singleton<GuideModel>.Instance.showGuide) {
            OpenCompetitionPage();
        } else {
            OpenLadderPage();
        }
        RefreshLabel();
    }
    /// <summary>
    /// 刷新天梯
    /// </summary>
    private void RefreshLadder() {
        itemDataList = Singleton<LadderDataMgr>.Instance.getTLadderList();
        itemGroup.DefaultRefresh(itemDataList);

        // Resetting first makes the relative move below start from the top instead of adding to an
        // earlier scroll.
        ladderSv.ResetPosition();
        // During the guide the list stays at its reset position, and Update moves it through the
        // scroll bar instead.
        if (Singleton<GuideModel>.Instance.showGuide) {
            ladderSv.ResetPosition();
        } else {
            // The number of rows beyond MapLevel times the row height, plus a fixed 34. For
            // example, 20 rows, MapLevel 5 and height 100 give (20-5)*100+34 = 1534.
            float distance = (itemDataList.Count - Singleton<UserModel>.Instance.MapLevel) * LadderWidget.height + 34;
            Vector3 pos = new Vector3(0, distance, 0);
            ladderSv.MoveRelative(pos);
        }

    }
    /// <summary>
    /// 刷新竞技
    /// </summary>
    private void RefreshCompetition() {
        mathList = Singleton<LadderDataMgr>.Instance.getMathList();
        mathGroup.DefaultRefresh(mathList);

        mathSv.ResetPosition();
        if (Singleton<GuideModel>.Instance.showGuide) {
            mathSv.ResetPosition();
        } else {
            // The same offset as the ladder, except that the current index comes from
            // GetMaxLvByCup instead of MapLevel.
            int currentNum = Singleton<LadderDataMgr>.Instance.GetMaxLvByCup();
            float distance = (mathList.Count - currentNum) * mathWidget.height + 34;
            Vector3 pos = new Vector3(0, distance, 0);
            mathSv.MoveRelative(pos);
        }
    }

    /// <summary>
    /// 打开天梯页面
    /// </summary>
    public void OpenLadderPage() {
        Page = LadderPageType.Ladder;
        SetChoose(Page);
        RefreshLadder();
        // Opening the ladder tab clears the LevelUp red point.
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.LevelUp, -1L);
    }
    /// <summary>
    /// 刷新天梯按钮红点
    /// </summary>
    public void RefreshRedPt() {
        if (RedPt != null) {
            RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.LevelUp, -1L));
        }
    }
    /// <summary>
    /// 打开竞技页面
    /// </summary>
    public void OpenCompetitionPage() {
        Page = LadderPageType.Competition;
        SetChoose(Page);
        RefreshCompetition();
        // The ladder button's red point is re-evaluated here, while the ladder page is hidden.
        RefreshRedPt();
    }

    /// <summary>
    /// For either page, exactly one of each choose/nor pair and one page is active. None hides both
    /// pages and shows both normal buttons.
    /// </summary>
    private void SetChoose(LadderPageType page) {
        btn_LadderChoose.SetActive(page == LadderPageType.Ladder);
        btn_LadderNor.SetActive(page != LadderPageType.Ladder);
        btn_competitionChoose.SetActive(page == LadderPageType.Competition);
        btn_competitionNor.SetActive(page != LadderPageType.Competition);
        Ladder.SetActive(page == LadderPageType.Ladder);
        Competition.SetActive(page == LadderPageType.Competition);
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        // While the guide blocks UI clicks, every button on this panel is ignored after the base
        // handler runs, including close.
        if (!Singleton<GuideModel>.Instance.CanClickUI) {
            return;
        }
        if (obj.Equals(Button_Close)) {
            CloseUI();
        } else if (obj.Equals(btn_Ladder)) {
            // Clicking the tab that is already open does nothing, so the list is not refilled and
            // its scroll is not reset.
            if (Page == LadderPageType.Ladder) return;
            OpenLadderPage();
        } else if (obj.Equals(btn_competition)) {
            if (Page == LadderPageType.Competition) return;
            OpenCompetitionPage();
        }
    }

    public override void OnDisable() {
        base.OnDisable();
        Page = LadderPageType.None;
    }
    public override void Destroy() {
        base.Destroy();
        Page = LadderPageType.None;
    }

    #region 引导
    private Action guideCallBack;
    /// <summary>
    /// Re-arms the guide scroll: Update starts easing the bar again and calls callBack once the bar
    /// reaches its end.
    /// </summary>
    public void MoveLadder(Action callBack) {
        guideCallBack = callBack;
        isGuideShow = false;
    }
    private bool isGuideShow;
    public override void Update() {
        // Runs only while the guide is showing, the scroll bar exists and canControl is set.
        if (bar == null || !Singleton<GuideModel>.Instance.showGuide || !canControl) {
            return;
        }
        if (!isGuideShow) {
            // Each frame closes 2% of the remaining gap to 1, for example 0 → 0.02 → 0.0396. From
            // 0 it takes about 308 frames to pass 0.998, so the speed depends on the frame rate.
            bar.value = Mathf.Lerp(bar.value, 1, 0.02f);
            // The callback fires once, and isGuideShow then stops the easing until MoveLadder is
            // called again. With no callback set, the bar keeps easing toward 1.
            if (bar.value >= 0.998f && guideCallBack != null) {
                guideCallBack();
                guideCallBack = null;
                isGuideShow = true;
            }
        }
    }
    #endregion
    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_btn1, StrUtil.GetText("天梯竞技"));
        UIUtility.Safe_NGUI(ref lb_btn2, StrUtil.GetText("赛季竞技"));
    }
}
