/*
 * Rename popup. Refresh fills the input with the current name. The confirm button trims the input
 * and rejects an empty result with an alert; otherwise it sends a rename request whose reply
 * closes the panel and redraws the person view if that view is open.
 */
using UnityEngine;

/// <summary>
/// 改名
/// </summary>
public class NewRenameView : APanelBase
{
    UIInput Input_Name;
    GameObject Button_sure;
    GameObject Button_Close;

    public static NewRenameView Instance { get { return Singleton<NewRenameView>.Instance; } }

    public NewRenameView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Input_Name = GetComponent<UIInput>("Input_Name");
        Button_sure = Control("Button_sure");
        Button_Close = Control("Button_Close");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_sure, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_sure);
        UIUtility.RemoveClickEvent(Button_Close);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Each refresh drops any unsent edit and shows the stored name again.
        Input_Name.value = Singleton<UserModel>.Instance.Name;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_sure))
        {
            // Because of the trim, a name of only spaces counts as empty, and the trimmed value is
            // what gets sent.
            string name = Input_Name.value.Trim();
            if (name == string.Empty)
            {
                DebugManager.AlertMsg(StrUtil.GetText("名字不能为空"), true);
                return;
            }
            Singleton<NetMsgControl>.Instance.RequestRename(name, () =>
            {
                CloseUI();
                // The person view is redrawn only while it is open; no other panel is updated
                // here.
                if (NewPersonView.Instance.IsOpen)
                {
                    NewPersonView.Instance.personMsg.Refresh();
                }
            });
        }
    }
}
