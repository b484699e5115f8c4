/*
 * Panel for editing a layout: Init looks up the return, save and change-map buttons, and
 * AddEventListener routes all three to OnClick. Refresh loads the enabled layout from UserModel
 * into laskClickPos. Saving writes that layout through MapModel and switches to check mode.
 * Change-map asks for confirmation with the diamond cost, then requests a new map and switches to
 * map edit mode.
 */
using UnityEngine;

/// <summary>
/// 布阵编辑界面:保存后进入检测,通过后保存为启用布阵
/// </summary>
public class NewEditView : APanelBase
{
    //编辑中的布阵
    public static int laskClickPos;
    public static int CheckBack = -1;
    public static int solutionID = -1;

    //进入来源(主城或检测返回)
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
        // Each refresh resets the edited layout to the currently enabled one.
        laskClickPos = Singleton<UserModel>.Instance.CurEnableLayout;
        NewMapEdittView.Instance.RefreshStepDamage();
    }

    public void SaveGuideLayout()
    {
        Singleton<MapModel>.Instance.SaveLayout(laskClickPos);
    }

    public override void OnClick(GameObject obj)
    {
        // Base handling runs before the CanClick and guide checks.
        base.OnClick(obj);
        //引导中只响应引导绑定的按钮
        if (!CanClick() || !Singleton<GuideModel>.Instance.CanClickUI)
        {
            return;
        }
        if (obj.Equals(ReturnBtn))
        {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        }
        else if (obj.Equals(SaveBtn))
        {
            // The layout is saved before the mode switch.
            SaveGuideLayout();
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        }
        else if (obj.Equals(ChangeMapBtn))
        {
            //新地图布阵保存后扣钻石(常量14)
            NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("更换地图"), StrUtil.GetText("确认更换地图吗?您将随机获得一张地图。\n重新布局并保存后，才会扣除钻石 ? "), () =>
            {
                NewMapEdittView.subMode = NewMapEditMode.Map;
                // subMode is set before the request, and the mode switches only in the request's
                // callback.
                Singleton<NetMsgControl>.Instance.RequestChangeMap(() => DataManager.instant.TransformMode(TransformModeType.ToMapEditMode));
            }, null, LackResType.Diamond, int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(14).value));
        }
    }
}
