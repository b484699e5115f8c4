/*
 * Test popup listing another player's defence or attack records. Each row's replay button calls
 * Replay, which fetches that record and, on reply, closes this panel and the lookup panel and
 * switches into replay mode.
 */
using UnityEngine;

public class TestOtherLog : APanelBase
{
    public static TestOtherLog Instance { get { return Singleton<TestOtherLog>.Instance; } }

    GameObject Button_Close;
    UIGridGroup<TestOtherLogItem> items;
    int replayStatus;

    public TestOtherLog()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        items = new UIGridGroup<TestOtherLogItem>();
        items.setObj(Control("grid"));
    }

    //1 防守记录, 2 进攻记录
    public void RefreshContent(int state)
    {
        // The replay status is the opposite of the list shown: the defence list (1) sets status 2,
        // and the attack list sets 1.
        replayStatus = state == 1 ? 2 : 1;
        LogModel log = Singleton<LogModel>.Instance;
        items.DefaultRefresh(state == 1 ? log.DefendTestLogInfoList : log.AttacTestkLogInfoList);
    }

    public void Replay(long recordId)
    {
        Singleton<NetMsgControl>.Instance.RequestOther(recordId, () =>
        {
            // The replay flags and star level 3 are set before TransformMode, so the replay starts
            // with them.
            ReplayMode.createBold = true;
            ReplayMode.catEat = false;
            NewReplayView.status = replayStatus;
            CloseUI();
            ViewOtherLog.Instance.CloseUI();
            DataManager.instant.currentStarLevel = 3;
            DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick() && obj.Equals(Button_Close)) CloseUI();
    }
}

public class TestOtherLogItem : AItemBase
{
    UILabel Label_Name;
    DefenseRecordInfo info;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        UIUtility.BindClickEvent(Trans, "Button_Replay", OnClick);
    }

    public override void Refresh<T>(T data)
    {
        // Rows from both the defence and the attack list are read as DefenseRecordInfo, which
        // gives the name label and the replay id.
        info = data as DefenseRecordInfo;
        Label_Name.text = info.name;
    }

    public override void OnClick(GameObject obj)
    {
        // The replay button is the only click bound on the row, so no object check is made.
        TestOtherLog.Instance.Replay(info.id);
    }
}
