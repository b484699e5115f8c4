/*
 * One button in the cultivate menu. Refresh takes a CultivateType passed as its generic data and
 * sets the icon and name from CultivateModel. getPara supplies, through a Hashtable, the element
 * and unit the button acts on. A click first closes the menu view. It then opens the handbook,
 * upgrade, skin or change panel for that element, or asks the server to cancel the element's
 * upgrade. SetItemPosition moves the button to the menu center when folded, or lets the parent
 * grid lay it out again.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 培养菜单按钮
/// </summary>
public class CultivateChooseItem : AItemBase
{
    UISprite Sprite_Icon;
    UILabel Label_Name;

    CultivateType type;
    ElementDataInfo info;
    UnitsData unitData;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // The unboxing cast needs data to be a boxed int or an int-based enum; any other type
        // throws InvalidCastException.
        type = (CultivateType)(int)(object)data;
        UIUtility.Safe_NGUI(ref Sprite_Icon, Singleton<CultivateModel>.Instance.getIconNameByType(type));
        RefreshLabel();
    }

    public override void getPara(object args)
    {
        base.getPara(args);
        Hashtable items = args as Hashtable;
        // A missing key or a value of another type leaves the field null.
        info = items["ElementDataInfo"] as ElementDataInfo;
        unitData = items["UnitsData"] as UnitsData;
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Name, Singleton<CultivateModel>.Instance.getNameByType(type));
    }

    //收到菜单中心,或回到网格
    public void SetItemPosition(bool isFolded)
    {
        if (isFolded)
        {
            Trans.localPosition = Vector3.zero;
        }
        else
        {
            // Unfolding asks the parent for a UIGrid, so the item must sit directly under one.
            Trans.parent.GetComponent<UIGrid>().Reposition();
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        CultivateChooseView.Instance.DoCloseUI();
        switch (type)
        {
            case CultivateType.HandBook:
                // The panel is shown before it is filled, and OpenFromUI(false) makes it take
                // control from the mode until it is disabled.
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
                HandbookView.Instance.RefreshPanel(info, unitData.type, false);
                HandbookView.Instance.OpenFromUI(false);
                break;
            case CultivateType.LevelUp:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewUpgradeView);
                NewUpgradeView.Instance.Refresh(info);
                break;
            case CultivateType.Cancel:
                //取消升级
                long onlyId = info.OnlyId;
                // The second argument is 1 for a level-0 element and 2 otherwise. The first
                // callback cancels the upgrade on the matching home entity if one still exists,
                // and the second removes the id from the upgrade list.
                Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(onlyId, info.Level == 0 ? 1 : 2, 3, () =>
                {
                    Entity e = HomeMode.instant.GetEntity(onlyId);
                    if (e != null)
                    {
                        e.OnCancleUpgrade();
                    }
                }, () => Singleton<ElementModel>.Instance.RemoveUpgradeList(onlyId));
                break;
            case CultivateType.Skin:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateSkinView);
                CultivateSkinView.Instance.RefreshContent(info);
                CultivateSkinView.Instance.OnResetPositon();
                break;
            case CultivateType.Change:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateChangeView);
                CultivateChangeView.Instance.RefreshContent(info, unitData);
                break;
        }
    }
}
