/*
 * Test panel that takes a player ID. The defence or attack button requests that player's log, then
 * opens TestOtherLog with the matching state.
 */
using UnityEngine;

/// <summary>
/// 测试:查看他人记录
/// </summary>
public class ViewOtherLog : APanelBase
{
    public static ViewOtherLog Instance { get { return Singleton<ViewOtherLog>.Instance; } }

    GameObject Button_Defend;
    GameObject Button_Close;
    UIInput Input_Uid;

    public ViewOtherLog()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Input_Uid = GetComponent<UIInput>("Input_Uid");
        Button_Defend = UIUtility.BindClickEvent(Trans, "Button_Defend", OnClick);
        UIUtility.BindClickEvent(Trans, "Button_Attack", OnClick);
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
            return;
        }
        long uid;
        // Empty or non-numeric input stops here with an alert, before any request.
        if (!long.TryParse(Input_Uid.value, out uid))
        {
            DebugManager.AlertMsg(StrUtil.GetText("请输入玩家ID"));
            return;
        }
        // Any click other than close and defence counts as attack, state 2.
        int state = obj.Equals(Button_Defend) ? 1 : 2;
        Singleton<NetMsgControl>.Instance.RequestTestLog(uid, state, () =>
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestOtherLogs, panel => TestOtherLog.Instance.RefreshContent(state));
        });
    }
}
