/*
 * Runs the guild management panel, where the guild's icon, name, join mode, trophy threshold and
 * description are edited. Init wires the widgets and reads the limits from config tables once.
 * Each Refresh copies the current guild and its settings from UnionModel into the widgets. The
 * toggles and the plus and minus buttons only change the local fields curCheckMode and needCupNum.
 * Nothing reaches the server until save, which sends both fields with the description in one
 * request. Icon and name changes go through their own panels and requests.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UnionMgrView : APanelBase
{
    GameObject Button_Close = null;
    GameObject btn_alter = null;
    GameObject btn_save = null;
    GameObject name_alter = null;
    UIToggle btn_every = null;
    UIToggle btn_check = null;
    GameObject sp_every = null;
    GameObject sp_check = null;
    UILabel Label_Title = null;
    UIInput input_desc = null;
    GameObject btn_cup = null;
    UISprite icon = null;
    UILabel Label_name = null;
    UILabel Label_des = null;
    UILabel Label_id = null;
    UILabel cup_need = null;
    GameObject btn_add = null;
    GameObject btn_reduce = null;

    UILabel lb_title = null;
    UILabel lb_alterbtn = null;   //修改按钮
    UILabel lb_saveBtn = null;    //保存按钮
    UILabel lb_checktip = null;   //审核方式title
    UILabel lb_check1 = null;     //允许任意人
    UILabel lb_check2 = null;     //需要审核
    UILabel lb_cuptips = null;    //奖杯title

    GuildInfo unionInfo = null;

    /// <summary>
    /// Join mode held locally until save: 0 lets anyone join, 1 needs approval. It is reloaded from
    /// UnionModel on every Refresh.
    /// </summary>
    int curCheckMode = 0;
    /// <summary>
    /// Trophy threshold shown in cup_need and sent on save, even when the join mode is 0.
    /// </summary>
    int needCupNum = 0;

    /// <summary>
    /// Step for each plus or minus press, and also the lowest allowed threshold. It is read from
    /// constant entry 86 in Init.
    /// </summary>
    int addConst = 0;

    /// <summary>
    /// Upper bound for the threshold: the largest consume value among the entries of setting list
    /// 20.
    /// </summary>
    int maxCount = 0;

    /// <summary>
    /// Rename cost table. UnionCall picks the row whose count equals the current rename count.
    /// </summary>
    List<TSelfNumberSetting> changeNameMoneyList = null;

    /// <summary>
    /// Description saved in place of an empty or blank one.
    /// </summary>
    string defDesc = null;
    UIPanel panel = null;

    public UnionMgrView()
    {
        isFilm = true;
    }

    static public UnionMgrView Instance
    {
        get
        {
            return Singleton<UnionMgrView>.Instance;
        }
    }

    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        btn_alter = Control("btn_alter");
        btn_save = Control("btn_save");
        name_alter = Control("name_alter");
        sp_every = Control("sp_every");
        sp_check = Control("sp_check");
        btn_add = Control("btn_add");
        btn_reduce = Control("btn_reduce");
        btn_cup = Control("btn_cup");

        panel = Trans.GetComponent<UIPanel>();

        btn_every = this.GetComponent<UIToggle>("btn_every");
        btn_check = this.GetComponent<UIToggle>("btn_check");
        icon = this.GetComponent<UISprite>("icon");
        input_desc = this.GetComponent<UIInput>("input_desc");
        Label_Title = this.GetComponent<UILabel>("Label_Title");
        Label_name = this.GetComponent<UILabel>("Label_name");
        Label_id = this.GetComponent<UILabel>("Label_id");
        Label_des = this.GetComponent<UILabel>("Label_des");
        cup_need = this.GetComponent<UILabel>("cup_need");

        lb_alterbtn = UIUtility.GetComponent<UILabel>(btn_alter.transform, "Label_save");
        lb_saveBtn = UIUtility.GetComponent<UILabel>(btn_save.transform, "Label_save");
        lb_checktip = UIUtility.GetComponent<UILabel>(Trans, "mode_tips");
        lb_check1 = UIUtility.GetComponent<UILabel>(Trans, "label_every");
        lb_check2 = UIUtility.GetComponent<UILabel>(Trans, "label_check");
        lb_cuptips = UIUtility.GetComponent<UILabel>(Trans, "label_tips");

        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(btn_alter, OnClick);
        UIUtility.BindClickEvent(btn_save, OnClick);
        UIUtility.BindClickEvent(name_alter, OnClick);
        UIUtility.BindClickEvent(btn_add, OnClick, false);
        UIUtility.BindClickEvent(btn_reduce, OnClick, false);

        // Each toggle shows its own highlight sprite. Only the toggle being switched on calls
        // OnSelectCheckMode, so the partner toggle turning off does not undo the mode just chosen.
        EventDelegate.Add(btn_every.onChange, delegate()
        {
            sp_every.SetActive(btn_every.value);
            if (btn_every.value)
            {
                OnSelectCheckMode(false);
            }
        });
        EventDelegate.Add(btn_check.onChange, delegate()
        {
            sp_check.SetActive(btn_check.value);
            if (btn_check.value)
            {
                OnSelectCheckMode(true);
            }
        });

        //设置Cup策略
        addConst = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(86, true).value);
        List<TSelfNumberSetting> lst = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
        foreach (TSelfNumberSetting info in lst)
        {
            int cups = int.Parse(info.consume);
            if (maxCount < cups)
            {
                maxCount = cups;
            }
        }
        // The description is limited to the length in constant entry 107. Every edit masks
        // filtered words with '*'.
        input_desc.characterLimit = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(107, true).value);
        EventDelegate.Add(input_desc.onChange, delegate ()
        {
            input_desc.value = BadWordFitler.Inst.ReplaceBadWord(input_desc.value, '*');
        });
        changeNameMoneyList = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(36);
        defDesc = Singleton<TCommonConstantHorizManager>.Instance.GetItem(79, true).value;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Depth is forced to 25 on each show before the content is refreshed.
        panel.depth = 25;
        RefreshContent();
        RefreshLabel();
    }

    void RefreshContent()
    {
        unionInfo = Singleton<UnionModel>.Instance.CurUnionInfo;

        int needCup = Singleton<UnionModel>.Instance.CurNeedCup;
        // curCheckMode is taken from the model before the toggles are set, so it already matches
        // the stored mode whatever their change handlers do.
        int checkMode = curCheckMode = Singleton<UnionModel>.Instance.CurCheckMode;

        RefreshIconAndName();
        UIUtility.Safe_NGUI<UILabel>(ref cup_need, StrUtil.GetText("{0}以上", needCup));
        needCupNum = needCup;
        input_desc.value = StrUtil.GetText(unionInfo.desc);

        // The toggles are set as an exclusive pair, and the trophy button is shown only in
        // approval mode.
        btn_every.value = (checkMode == 0);
        btn_check.value = (checkMode == 1);
        btn_cup.SetActive(checkMode == 1);
    }

    /// <summary>
    /// Public so other code can redraw the name, id and icon after they change.
    /// </summary>
    public void RefreshIconAndName()
    {
        unionInfo = Singleton<UnionModel>.Instance.CurUnionInfo;
        UIUtility.Safe_NGUI<UILabel>(ref Label_name, unionInfo.name);
        UIUtility.Safe_NGUI<UILabel>(ref Label_id, unionInfo.id);
        UIUtility.Safe_NGUI<UISprite>(ref icon, Singleton<UnionModel>.Instance.GetCurUnionIcon());
    }

    #region EVENT
    void OnChangeIcon()
    {
        // The icon picker opens only after the server's picture list has arrived.
        Singleton<NetMsgControl>.Instance.RequestGuildPicList(delegate ()
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionHeadIconView);
        });
    }
    void OnChangeName()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionTipsView, UnionCall);
    }

    /// <summary>
    /// Runs as the callback once UnionTipsView is shown. It sets that panel to input mode with a
    /// cost in diamonds taken from the row matching CurRenameCount.
    /// </summary>
    void UnionCall(APanelBase panel)
    {
        int needMoney = int.Parse(changeNameMoneyList.Find(t => t.count == Singleton<UnionModel>.Instance.CurRenameCount).consume);
        UnionTipsView.Instance.RefreshContent(UnionTipType.Input, 6, StrUtil.GetText("修改名称")
            , StrUtil.GetText("是否确认修改公会名称？")
            , StrUtil.GetText("公会名字不能为空"), needMoney, GoodsType.DIAMOND, delegate (string input)
        {
            // After the server accepts, the model is updated, the dialog is closed and the name
            // label is redrawn. The rename count goes up, so the next rename looks up the next
            // cost row.
            Singleton<NetMsgControl>.Instance.RequestGuildRename(input, delegate ()
            {
                Singleton<UnionModel>.Instance.UnionChangeName(input);
                UnionTipsView.Instance.CloseUI();
                UIUtility.Safe_NGUI<UILabel>(ref Label_name, unionInfo.name);
                Singleton<UnionModel>.Instance.CurRenameCount++;
            });
        }, null);
    }

    void OnSelectCheckMode(bool isCheck)
    {
        if (isCheck)
        {
            curCheckMode = 1;
            btn_cup.SetActive(true);
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        }
        else
        {
            curCheckMode = 0;
            btn_cup.SetActive(false);
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        }
    }
    /// <summary>
    /// Steps the threshold by addConst and clamps it between addConst and maxCount. For example,
    /// with addConst 10, maxCount 50 and a value of 45, adding gives 55, clamped to 50. With a
    /// value of 15, subtracting gives 5, raised to 10.
    /// </summary>
    void OnCupNumSet(bool add)
    {
        if (add)
        {
            needCupNum += addConst;
            if (needCupNum > maxCount)
            {
                needCupNum = maxCount;
            }
        }
        else
        {
            needCupNum -= addConst;
            if (needCupNum <= addConst)
            {
                needCupNum = addConst;
            }
        }
        UIUtility.Safe_NGUI<UILabel>(ref cup_need, StrUtil.GetText("{0}以上", needCupNum));
    }
    /// <summary>
    /// Members are refused here. Other roles may save.
    /// </summary>
    void OnSeveAll()
    {
        var type = Singleton<UnionModel>.Instance.GetMyJob();
        if (type == UnionJobType.Member)
        {
            DebugManager.AlertMsg("只有会长和副会长才能管理公会");
            return;
        }
        // Leading whitespace is stripped, so a blank description counts as empty and is replaced
        // by defDesc.
        input_desc.value = input_desc.value.TrimStart();
        if (string.IsNullOrEmpty(input_desc.value))
        {
            input_desc.value = StrUtil.GetText(defDesc);
        }
        Singleton<NetMsgControl>.Instance.RequestGuildUpdateInfo(curCheckMode, needCupNum, input_desc.value, delegate ()
        {
            // The new description is written to the model only after the server confirms, and then
            // the panel closes.
            Singleton<UnionModel>.Instance.CurUnionInfo.desc = input_desc.value;
            DebugManager.AlertMsg("保存成功");
            CloseUI();
        });
    }

    public override void OnClick(GameObject obj)
    {
        // The base handler runs first. CanClick can then block all of the panel's buttons.
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(btn_alter))
        {
            OnChangeIcon();
        }
        else if (obj.Equals(btn_save))
        {
            OnSeveAll();
        }
        else if (obj.Equals(name_alter))
        {
            OnChangeName();
        }
        else if (obj.Equals(btn_add))
        {
            OnCupNumSet(true);
        }
        else if (obj.Equals(btn_reduce))
        {
            OnCupNumSet(false);
        }
    }
    #endregion

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI<UILabel>(ref Label_Title, StrUtil.GetText("公会管理"));

        UIUtility.Safe_NGUI<UILabel>(ref lb_alterbtn, StrUtil.GetText("修改"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_saveBtn, StrUtil.GetText("保存"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_checktip, StrUtil.GetText("审核方式:"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_check1, StrUtil.GetText("允许任何人"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_check2, StrUtil.GetText("需要审核"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_cuptips, StrUtil.GetText("奖杯数量:"));
    }
}
