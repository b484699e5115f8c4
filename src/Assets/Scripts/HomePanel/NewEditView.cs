using UnityEngine;

// The panel of EditMode, where the player moves the guards of a home layout; saving hands the layout to the check (CheckMode),
// whose passing saves it on the server and makes it the enabled layout (laskClickPos).
public class NewEditView : APanelBase
{
    // the layout being edited
    public static int laskClickPos;
    public static int CheckBack = -1;
    public static int solutionID = -1;

    // where the edit was entered from (home, or back from the check)
    public ReturnType returnT;

    GameObject ReturnBtn;
    GameObject SaveBtn;

    public static NewEditView Instance { get { return Singleton<NewEditView>.Instance; } }

    public NewEditView()
    {
        IsFirstOrder = true;
    }

    public override void Init()
    {
        base.Init();
        ReturnBtn = Control("ReturnBtn");
        SaveBtn = Control("SaveBtn");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
    }

    public override void Refresh()
    {
        base.Refresh();
        laskClickPos = Singleton<UserModel>.Instance.CurEnableLayout;
        // MapEditMode checks every edit mode's drags against NewMapEdittView's guard limit
        NewMapEdittView.Instance.RefreshStepDamage();
    }

    // keeps the layout on the field as the one to check (the guide moves on to the check itself)
    public void SaveGuideLayout()
    {
        Singleton<MapModel>.Instance.SaveLayout(laskClickPos);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(ReturnBtn))
        {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        }
        else if (obj.Equals(SaveBtn))
        {
            SaveGuideLayout();
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        }
    }
}
