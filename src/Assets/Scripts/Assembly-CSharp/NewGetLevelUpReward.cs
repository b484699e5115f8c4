using System;
using UnityEngine;

// The map level-up reward pop-up: CheckMode hands it (Rg) what to do once the player takes the reward.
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
            onGet = null;
            call();
        }
    }
}
