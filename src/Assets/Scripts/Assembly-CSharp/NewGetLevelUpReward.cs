/*
 * Reward popup. Its confirm button closes it and then runs a callback registered through Rg, once.
 */
using System;
using UnityEngine;

/// <summary>
/// 地图升级奖励
/// </summary>
public class NewGetLevelUpReward : APanelBase
{
    public static NewGetLevelUpReward Instance { get { return Singleton<NewGetLevelUpReward>.Instance; } }

    Action onGet;

    public NewGetLevelUpReward()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        UIUtility.BindClickEvent(Trans, "Button_sure", OnClick);
    }

    public void Rg(Action call)
    {
        onGet = call;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        CloseUI();
        if (onGet != null)
        {
            Action call = onGet;
            // Cleared before the call so it runs once, and so a callback that calls Rg again is
            // kept for the next click.
            onGet = null;
            call();
        }
    }
}
