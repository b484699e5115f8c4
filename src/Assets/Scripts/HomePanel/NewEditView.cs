using UnityEngine;

// The panel of EditMode, where the player moves the guards of a home layout; saving hands the layout to the check (CheckMode),
// whose passing saves it on the server and makes it the enabled layout (laskClickPos). Changing the map asks the server
// for another one and places the guards on it in MapEditMode (NewMapEdittView, subMode Map).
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
    GameObject ChangeMapBtn;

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
        ChangeMapBtn = Control("ChangeMapBtn");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
        UIUtility.BindClickEvent(ChangeMapBtn, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
        UIUtility.RemoveClickEvent(ChangeMapBtn);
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
        else if (obj.Equals(ChangeMapBtn))
        {
            // the diamonds (TCommonConstantHoriz 14) are taken once the new map's layout is saved
            NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("更换地图"), StrUtil.GetText("确认更换地图吗?您将随机获得一张地图。\n重新布局并保存后，才会扣除钻石 ? "), () =>
            {
                NewMapEdittView.subMode = NewMapEditMode.Map;
                Singleton<NetMsgControl>.Instance.RequestChangeMap(() => DataManager.instant.TransformMode(TransformModeType.ToMapEditMode));
            }, null, 3, int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(14).value));
        }
    }
}
