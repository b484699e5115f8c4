/*
 * A minimal panel singleton whose overrides only forward to APanelBase, so it shows and closes
 * with the base behavior, tween included by default.
 */
using UnityEngine;

public class NewWait : APanelBase {
    public NewWait() {
        isFilm = true;
    }
    public static NewWait Instance {
        get {
            return Singleton<NewWait>.Instance;
        }
    }

    public override void Init() {
        base.Init();
    }
    public override void ShowUI(string uiName, bool isPlayTween = true) {
        base.ShowUI(uiName, isPlayTween);
    }
    public override void CloseUI() {
        base.CloseUI();
    }

}
