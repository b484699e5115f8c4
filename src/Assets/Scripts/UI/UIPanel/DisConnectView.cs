/*
 * Reconnect prompt shown after the server connection drops. Refresh raises the panel depth to 9999
 * and fills its localised texts; clicking the button lowers the depth to 800 and asks GameManager
 * to show the connect flow.
 */
using UnityEngine;

/// <summary>
/// 断线重连
/// </summary>
public class DisConnectView : APanelBase
{

    private GameObject CommonBtn;                               //断线重连
    private UIPanel panel;                                      //当前预制体

    private UILabel label_title;
    private UILabel label_desc;
    private UILabel label_btn;

    public static DisConnectView Instance
    {
        get { return Singleton<DisConnectView>.Instance; }
    }

    public DisConnectView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        CommonBtn = Control("CommonBtn");
        label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        label_desc = UIUtility.GetComponent<UILabel>(Trans, "WordLabel");
        label_btn = UIUtility.GetComponent<UILabel>(Trans, "Label_Common");
        panel = Trans.GetComponent<UIPanel>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(CommonBtn, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(CommonBtn);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Depth 9999 draws this prompt above panels of lower depth while it waits for a tap.
        panel.depth = 9999;
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_title, StrUtil.GetText("断线重连"));
        UIUtility.Safe_NGUI(ref label_desc, StrUtil.GetText("你与服务器断开了连接，点击重试"));
        UIUtility.Safe_NGUI(ref label_btn, StrUtil.GetText("重新连接"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Only CommonBtn is bound, so every click here lowers the depth and starts reconnecting;
        // this method does not close the panel.
        panel.depth = 800;
        GameManager.instance.ShowGameConnect();
    }
}
