/*
 * Shows a received message in a panel: the sender's name, the picture and the description of one
 * expression entry. The entry is looked up by id from the expression table. Set fills the widgets
 * that Init located, and any click bound in Init closes the panel.
 */
using UnityEngine;
using System;


public class CheckRemind : APanelBase {
    public UILabel Msg;
    public UITexture tex;
    public UILabel Desc;
    public GameObject Btn_Close;
    private UILabel lb_title;
    /// <summary>
    /// Marks the panel with isFilm, the flag each panel here sets in its constructor.
    /// </summary>
    public CheckRemind() {
        isFilm = true;
    }
    public static CheckRemind Instance {
        get { return Singleton<CheckRemind>.Instance; }
    }
    public override void Init() {
        base.Init();
        Msg = this.GetComponent<UILabel>("Msg");
        tex = this.GetComponent<UITexture>("Express");
        Desc = this.GetComponent<UILabel>("isGive");
        UIUtility.BindClickEvent(Trans, "Button_Close", OnClick, true);
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
    }
    public override void Refresh() {
        base.Refresh();
        UIUtility.Safe_NGUI(ref lb_title,StrUtil.GetText("查看留言"));
    }
    /// <summary>
    /// Scans the whole expression table, so if ids repeat, the last match wins. The lines after the
    /// loop read fields of the match, so the id must exist in the table.
    /// </summary>
    public void Set(string name, int id) {
        TExpression[] allElement = Singleton<TExpressionManager>.Instance.GetAllItem();
        TExpression express = null;
        Array.ForEach(allElement, x => {
            if (x.id == id) {
                express = x;
            }
        });
        // The name is wrapped in NGUI colour tags before it is formatted into the localized
        // greeting.
        Msg.text = StrUtil.GetText("{0}对您说:", "[FFFF53]" + name + "[-]");
        // The texture is loaded from a Resources path built from the entry's picturePreset field.
        tex.mainTexture = Resources.Load<Texture>("Texture/" + express.picturePreset);
        Desc.text = StrUtil.GetText(express.desc);
    }
    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        CloseUI();
    }
}
