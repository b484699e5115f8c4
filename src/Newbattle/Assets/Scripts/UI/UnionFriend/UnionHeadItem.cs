/********************************************************************
	created:	2015/8/11 14:20:37
	filename: 	UnionHeadItem.cs
	purpose:	公会修改头像界面 item
*********************************************************************/

using UnityEngine;
using System;


/// <summary>
/// Grid cell for one union icon. ItemInfo keeps the TGuildPhoto from Refresh; UnionHeadIconView
/// uses it to match the current icon and fill its detail area.
/// </summary>
public class UnionHeadItem : ASelectItemBase
{
    private UISprite icon;

    private GameObject choose;

    public Action<UnionHeadItem> callBack;

    public TGuildPhoto ItemInfo;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        icon = UIUtility.GetComponent<UISprite>(Trans, "icon");

        choose = UIUtility.Control("choose", m_gameobj);

        UIUtility.BindClickEvent(m_gameobj, OnClick, true);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // data must be a TGuildPhoto: with any other type, the as cast yields null and the next
        // line dereferences it.
        ItemInfo = data as TGuildPhoto;
        UIUtility.Safe_NGUI<UISprite>(ref icon, ItemInfo.picturePreset);
        UIUtility.Snap_Sprite(icon);
    }

    /// <summary>
    /// The item only reports the click; highlighting is left to the listener, which calls
    /// setSelectItem.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        if (obj.Equals(m_gameobj))
        {
            if (callBack != null)
            {
                callBack(this);
            }
        }
    }

    /// <summary>
    /// The choose overlay marks the selected icon and is hidden again by NoSelect.
    /// </summary>
    public override void InSelect()
    {
        base.InSelect();

        choose.SetActive(true);
    }

    public override void NoSelect()
    {
        base.NoSelect();

        choose.SetActive(false);
    }
}
