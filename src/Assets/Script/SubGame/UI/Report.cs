/*
 * Report panel: the player ticks reasons, may type text, and commits. The request is sent with ids
 * chosen by the static ReportType. The other bound button only closes the panel. Each Refresh
 * clears the toggles and the text, so every report starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 举报:1 布阵对手, 2 录像攻击者
/// </summary>
public class Report : APanelBase
{
    public static Report Instance { get { return Singleton<Report>.Instance; } }

    public static int ReportType;

    GameObject Button_Commit;
    UIToggle[] reasons;
    UIInput Input_Content;

    public Report()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_Commit = UIUtility.BindClickEvent(Trans, "Button_Commit", OnClick);
        UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        // Passing true includes inactive toggles, so the order of the toggles fixes the reason
        // numbers.
        reasons = Control("Reasons").GetComponentsInChildren<UIToggle>(true);
        Input_Content = GetComponent<UIInput>("Input_Content");
    }

    public override void Refresh()
    {
        base.Refresh();
        foreach (UIToggle reason in reasons)
        {
            reason.value = false;
        }
        Input_Content.value = string.Empty;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        if (!obj.Equals(Button_Commit))
        {
            CloseUI();
            return;
        }
        List<string> chosen = new List<string>();
        for (int i = 0; i < reasons.Length; i++)
        {
            // Reasons are 1-based toggle positions, so ticking the first and third sends "1,3".
            if (reasons[i].value) chosen.Add((i + 1).ToString());
        }
        if (chosen.Count == 0)
        {
            DebugManager.AlertMsg(StrUtil.GetText("请选择举报原因"));
            return;
        }
        PlayerModel player = Singleton<PlayerModel>.Instance;
        // Type 1 reports the player Id with AtttackRecordID; any other type uses AtkUID and
        // ReplayId.
        long beUid = ReportType == 1 ? player.Id : player.AtkUID;
        long recordId = ReportType == 1 ? player.AtttackRecordID : player.ReplayId;
        Singleton<NetMsgControl>.Instance.RequestReport(ReportType, Singleton<UserModel>.Instance.UserId, beUid,
            string.Join(",", chosen), Input_Content.value, recordId, CloseUI);
    }
}
