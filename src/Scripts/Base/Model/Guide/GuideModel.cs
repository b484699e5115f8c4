/*
 * Drives the new-player guide as a step counter from 0 to MaxGuide. updataStep moves the counter,
 * derives whether the guide shows and whether UI clicks are allowed, and resumes the flow when
 * leaving a pause step. sendMessageToServer and OverAllGuide report steps to the server and
 * continue in the response callback. DoNextStep either restarts the guide scene through
 * TitleToHome or, when isSave is set, advances within it. GuideTransformMode and showGuideView map
 * view types to panel names and record the last one in showType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 新手引导
/// </summary>
public class GuideModel : Singleton<GuideModel>
{
    //当前引导的点击
    //步骤：
    //0 城镇中心 -> 初始化基建 
    //1 兵营 -> 生产士兵
    //2 兵营升级
    //3 士兵攻击敌方城镇
    //4 城镇升级
    //5 盾牌
    //6 编辑模式（编辑建筑）
    //7 城镇中心（点击后暂停）
    //8 编辑模式（编辑守卫）
    //9 守卫（点击后暂停）
    //10 编辑模式（编辑道具）
    //11 道具（点击后暂停）
    //12 商店（点击后暂停）
    //13 （暂未使用）
    //14 金矿（点击后暂停，之后只能点金矿升级或道具）
    //15 金矿升级（点击后暂停）
    //16 结束战争（）
    //17 结束引导（）

    public int MaxGuide = 17;

    /// <summary>
    /// Whenever updataStep accepts a step, this flag and _canClickUI are recomputed together.
    /// </summary>
    bool _showGuide = true;

    //true 表示需要显示抓猫
    bool _neddShowCat = false;

    bool _canClickUI = true;

    public bool EditModeNeedClear = true;

    public bool TheLastGuide;

    public bool isSave;

    /// <summary>
    /// The last view type passed to either view method; showGuideView compares the new type against
    /// it.
    /// </summary>
    ViewType showType;

    public bool CanClickUI
    {
        get { return _canClickUI; }
        set { _canClickUI = value; }
    }

    public bool showGuide
    {
        get { return _showGuide; }
        set { _showGuide = value; }
    }

    public bool neddShowCat
    {
        get { return _neddShowCat; }
        set { _neddShowCat = value; }
    }

    public void Init()
    {
        MaxGuide = 17;
        _showGuide = true;

        //true 表示需要显示抓猫
        _neddShowCat = false;

        _canClickUI = true;

        EditModeNeedClear = true;

        TheLastGuide = false;

        isSave = false;
    }

    public int curStep { get; set; } 

    public void updataStep(int step)
    {
        // This is read before curStep changes, so it reflects the step being left. For example, at
        // step 8, updataStep(9) sets the flag, moves to 9 and then calls DoNextStep.
        bool _needSend = !CanSendMsg;
        // At step 14 the step is frozen, and only the pending DoNextStep can still run.
        if (curStep != 14)//金矿暂停状态
        {
            curStep = step;

            // With MaxGuide at 17, steps 0 to 16 show the guide, and 17 or a negative step hides
            // it.
            _showGuide = curStep >= 0 && curStep < MaxGuide;

            RefreshCanClickUIState();
            
        }        
        if (_needSend)
        {
            DoNextStep();
        }
    }

    //判断当前是否能跳转至下一个引导
    public void RefreshCanClickUIState()
    {
        // UI clicks are allowed only while the guide is hidden.
        _canClickUI = !showGuide;
    }

    //true 允许数据链数据上传到服务端
    public bool CanSendMsg
    {
        get
        {
            // At these steps the guide waits; updataStep uses the result to decide whether to
            // resume.
            if (curStep == 6 || curStep == 8 || curStep == 9 || curStep == 10 || curStep == 11 || curStep == 12 || curStep == 14)
            {
                return false;
            }
            return true;
        }
    }

    //发送引导步骤，并切至下个场景
    //停下的步骤 6,8,9,10,12,14  7 13
    public void sendMessageToServer()
    {
        // Reports the next step, not the current one, so from step 3 the server receives 4;
        // DoNextStep runs only after the response.
        int step = curStep + 1;
        Singleton<NetMsgControl>.Instance.RequestUpdateGuideState(step, () =>
        {
            DoNextStep();
        });
        
    }

    void DoNextStep()
    {
        // isSave selects an in-place advance and is reset here, so it affects only one call.
        if (!isSave)
        { 
            GameManager.instance.guideIndex = 0;
            TitleToHome();
        }
        else
        {
            isSave = false;
            GameManager.instance.DoNextGuide();
        }
    }

    /// <summary>
    /// 退出引导
    /// </summary>
    public void OverAllGuide(Action call)
    {
        // Sending MaxGuide marks the guide finished; the callback runs once, after the response
        // and after all views are closed.
        Singleton<NetMsgControl>.Instance.RequestUpdateGuideState(MaxGuide, () =>
        {
            GameManager.instance.guideIndex = 0;
            TitleToHome();
            HideAllOldeUI();
            if (call != null)
            {
                call();
                call = null;
            }
        });
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HideAllOldeUI()
    {
        ViewManager.instance.closeAllUI();
        GameManager.instance.ClearGuideTips();
    }

    public void TitleToHome()
    {
        // Without a connection nothing happens, and no scene is loaded.
        if (!GameManager.instance.IsConnect)
        {
            return;
        }
        if (WXLoginView.Instance.IsOpen)
        {
            WXLoginView.Instance.CloseUI();
        }
        // Step 0 starts from the story view, and later steps reload the guide scene.
        if (curStep == 0)
        {
            ViewManager.instance.ShowView(ViewType.GuideStoryView, null, null);
        }
        else
        {
            GameManager.instance.LoadGuide();
        }
    }

    public List<BattleLayoutInfo> getGuideLayoutInfoList(int mapId)
    {
        List<BattleLayoutInfo> list = new List<BattleLayoutInfo>();
        List<UnitsData> tempList = Singleton<TSelfMapMgr>.Instance.GetGuideUnitList(mapId);

        for (int i = 0; i < tempList.Count; i++)
        {
            BattleLayoutInfo info = new BattleLayoutInfo();
            // Each unit's type selects a guard element and its default guide skin; every placed
            // unit starts at level 1.
            TElement element = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(tempList[i].type, false);
            TSkin tempSkin = Singleton<TSelfSkinMgr>.Instance.getGuideDefaultSkin(element.actionType);
            info.x = tempList[i].x;
            info.y = tempList[i].y;
            info.orientation = tempList[i].direction;
            info.code = element.ID;
            info.lv = 1;
            info.skin = tempSkin.ID;
            list.Add(info);
        }

        return list;
    }

    /// <summary>
    /// 切换到编辑模式
    /// </summary>
    /// <param name="type">显示类型</param>
    /// <param name="viewType">视图类型</param>
    /// <param name="cb">回调函数</param>
    public void GuideTransformMode(ModeType type, ViewType viewType, Action cb = null)
    {
        switch (viewType)
        {
            case ViewType.HomeView:
                // After step 5 the home view is the NewHomeView panel; earlier steps pass the view
                // type through unchanged.
                if (curStep > 5)
                {
                    DataManager.instant.GuideTransformMode(type, UIPanelName.NewHomeView, cb);
                }
                else
                {
                    DataManager.instant.GuideTransformMode(type, viewType, cb);
                }
                break;
            case ViewType.ShopView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewShopView, cb);
                break;
            case ViewType.Shop_GardView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.ShopGuardView, cb);
                break;
            case ViewType.BlankView:
                DataManager.instant.GuideTransformMode(type, viewType, cb);
                break;
            case ViewType.EditView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.EditView, cb);
                break;
            case ViewType.CheckView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewCheckView, cb);
                break;
            case ViewType.SearchView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewSearchView, cb);
                break;
            case ViewType.AttackView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewAttackView, cb);
                break;
            case ViewType.UnLockView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewUnlockView, cb);
                break;
            case ViewType.AttackingView:
                Singleton<PlayerModel>.Instance.Attack_Type = AttackType.Archives;
                // The mode switch and the cat flag wait for the opponent search response, while
                // showType below is set at once.
                Singleton<NetMsgControl>.Instance.RequestSearchOpponent(1, 0, () =>
                {
                    DataManager.instant.GuideTransformMode(type, UIPanelName.NewAttackingView, cb);
                    _neddShowCat = true;
                });
                break;
            case ViewType.ResultView:
                DataManager.instant.GuideTransformMode(type, UIPanelName.NewResultView, cb);
                break;
            default:
                DataManager.instant.GuideTransformMode(type, viewType, cb);
                break;
        }
        showType = viewType;
    }
    

    /// <summary>
    /// 显示指定视图
    /// </summary>
    /// <param name="viewType"></param>
    public void showGuideView(ViewType viewType, Action callback)
    {
        string panelName = string.Empty;
        switch (viewType)
        {
            case ViewType.HomeView:
                if (curStep > 5)
                {
                    Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewHomeView, (panel) =>
                    {
                        if (callback != null)
                        {
                            callback();
                        }
                        // Nulling the captured callback makes it run at most once, even if the
                        // panel callback fires again.
                        callback = null;
                    }, null, true);
                }
                else
                {
                    ViewManager.instance.ShowView(viewType, null, callback);
                }
                break;
            case ViewType.ShopView:
                panelName = UIPanelName.NewShopView;
                break;
            case ViewType.Shop_GardView:
                panelName = UIPanelName.ShopGuardView;
                break;
            case ViewType.EditView:
                panelName = UIPanelName.EditView;
                break;
            case ViewType.CheckView:
                panelName = UIPanelName.NewCheckView;
                break;
            case ViewType.SearchView:
                panelName = UIPanelName.NewSearchView;
                break;
            case ViewType.AttackView:
                panelName = UIPanelName.NewAttackView;
                break;
            case ViewType.UnLockView:
                panelName = UIPanelName.NewUnlockView;
                break;
            case ViewType.AttackingView:
                panelName = UIPanelName.NewAttackingView;
                break;
            case ViewType.ResultView:
                panelName = UIPanelName.NewResultView;
                break;
            default:
                ViewManager.instance.ShowView(viewType, null, callback);
                break;
        }
        // Edit mode is cleared only when the view differs from the last one shown by either
        // method.
        Singleton<GuideModel>.Instance.EditModeNeedClear = !(showType == viewType);
        showType = viewType;
        // The attacking view opens no panel here; its callback is invoked directly instead.
        if (panelName != UIPanelName.NewAttackingView)
        {
            Singleton<UIMgr>.Instance.ShowUI(panelName, (panel) =>
            {
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }, null, false);
        }
        else
        {
            if (callback != null)
            {
                callback();
                callback = null;
            }
        }
    }
}
