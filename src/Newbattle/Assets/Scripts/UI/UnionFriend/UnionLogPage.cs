/********************************************************************
	created:	2015/7/25 10:17:40
	filename: 	UnionLogPage.cs
	purpose:	公会log界面 
    QA:         部分名词解释loop，refresh等
    1、loop:使用container的各种属性，已经扩展出了loopgroup
    2、refresh：每个界面都有refresh方法  来确定一些显示层次，内容，关联的宽高，坐标等等
    
*********************************************************************/
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Guild chat page. setObj wires the controls and subscribes OnGuidChats to ChatModel.
/// RefreshContent asks ChatModel for guild chat, and ChatModel pushes the list back into
/// OnGuidChats, which sorts it and fills the loop. Update ticks each row, runs the send cooldown
/// and triggers periodic refreshes.
/// </summary>
[FullSave]
public class UnionLogPage : AItemBase
{
    GameObject btn_check;
    GameObject btn_control;
    GameObject btn_send;
    GameObject RedPt;

    UIScrollView scroll;

    UISlider slider;
    UIInput input;

    UILoop loop;
    UILabel Label_send;
    GameObject grid;
    GameObject itemPrefab;
    UILoopGroup<UnionLogChatItem, int> itemGroup;
    /// <summary>
    /// Latest list pushed by ChatModel. It stays null until the first OnGuidChats, and onClipMove
    /// and Reposition read it.
    /// </summary>
    LimitList<ChatInfo> itemData;
    /// <summary>
    /// Scroll position and clip offset reapplied after each list refresh, so a rebuild does not
    /// move the view.
    /// </summary>
    Vector3 recordPos;
    Vector3 recordOffset;

    /// <summary>
    /// Server time in milliseconds when the send cooldown ends, or 0 when there is none; leftConst
    /// is the cooldown in seconds.
    /// </summary>
    long leftTime;
    long leftConst;
    int chatCount;

    /// <summary>
    /// Number of Update calls between automatic chat refreshes: constant entry 99 multiplied by 60.
    /// </summary>
    int timegap;//more time auto Refresh();

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        btn_check = UIUtility.Control("btn_check", m_gameobj);
        btn_control = UIUtility.Control("btn_control", m_gameobj);
        btn_send = UIUtility.Control("btn_send", m_gameobj);
        RedPt = UIUtility.Control("RedPt", btn_check);

        grid = UIUtility.Control("grid", m_gameobj);
        itemPrefab = UIUtility.Control("item", grid);
        loop = grid.GetComponent<UILoop>();

        Label_send = UIUtility.GetComponent<UILabel>(btn_send.transform, "Label_send");

        scroll = UIUtility.GetComponent<UIScrollView>(Trans, "sv");

        slider = UIUtility.GetComponent<UISlider>(Trans, "GameObject");
        input = UIUtility.GetComponent<UIInput>(Trans, "input");

        lb_check = UIUtility.GetComponent<UILabel>(btn_check.transform, "Label_check");
        lb_mgr = UIUtility.GetComponent<UILabel>(btn_control.transform, "Label_control");
        lb_input = UIUtility.GetComponent<UILabel>(input.transform, "Label_input");

        itemGroup = new UILoopGroup<UnionLogChatItem, int>();

        itemGroup.setObj(grid);

        UIUtility.BindClickEvent(btn_check, OnClick, true);
        UIUtility.BindClickEvent(btn_control, OnClick, true);
        UIUtility.BindClickEvent(btn_send, OnClick, true);

        itemPrefab.SetActive(false);

        slider.Set(0, true);

        // Chat lists for the guild channel arrive through this event, not as a return value of
        // RefreshContent.
        Singleton<ChatModel>.Instance.OnGuidEvents += OnGuidChats;

        recordPos = scroll.panel.transform.localPosition;
        recordOffset = scroll.panel.clipOffset;

        input.characterLimit = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(90, true).value);
        leftConst = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(87, true).value);
        timegap = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(99, true).value) * 60;

        input.label.maxLineCount = 1;
        
        // Every edit runs the bad-word filter, replacing matched words in the input with '*'.
        EventDelegate.Add(input.onChange, () =>
        {
            CheckBadWord();
        });

        // The scroll state is recorded only while the view sits at the end where new messages
        // appear. With 3 or more messages that is scrollbar value 1; with fewer it is value 0.
        // Positions elsewhere are not remembered.
        scroll.panel.onClipMove = (panel) =>
        {
            if (itemData.Count >= 3 && scroll.verticalScrollBar.value == 1)
            {
                recordPos = scroll.panel.transform.localPosition;
                recordOffset = scroll.panel.clipOffset;
            }
            else if (itemData.Count < 3 && scroll.verticalScrollBar.value == 0)
            {
                recordPos = scroll.panel.transform.localPosition;
                recordOffset = scroll.panel.clipOffset;
            }
        };

    }

    public bool IsOpen
    {
        get { return m_gameobj != null && m_gameobj.activeInHierarchy; }
    }

    /// <summary>
    /// Set by RefreshContent; the next OnGuidChats that fills the list clears it and schedules
    /// Reposition.
    /// </summary>
    bool Repos;

    //返回公会聊天
    public void RefreshContent(Action callBack = null)
    {
        Repos = true;
        chatCount = 0;
        // The chat data arrives later through OnGuidChats. The optional callBack runs right away,
        // before the red dot and labels update.
        Singleton<ChatModel>.Instance.Resfresh(ChatType.Guid);
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        CheckUnionRedPt();
        RefreshLabel();
    }

    public void CheckUnionRedPt()
    {
        if (RedPt != null)
        {
            RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.UnionCheck, -1));
        }
    }

    //刷新公会聊天界面
    public void OnGuidChats(LimitList<ChatInfo> infos)
    {
        
        itemData = infos;

        chatCount = infos.Count;

        if (itemGroup != null)
        {
            infos.Sort((c1, c2) => sortList(c1, c2));
            scroll.ResetPosition();

            itemGroup.LimitRefresh(infos);
            Repos = false;
        }

        scroll.DisableSpring();
        scroll.panel.transform.localPosition = recordPos;
        scroll.panel.clipOffset = recordOffset;

        if (!Repos)
            DataManager.instant.DelayFuncHandle(Reposition, 0.1f, null);
    }

    Vector3 GetOffset()
    {
        float offy = 0;

        if (itemData.Count < 2)
        {
            return Vector3.zero;
        }

        LoopItemBase lastItem = itemGroup.Loop.LoopItemList.Find(t => t.dataIndex == itemGroup.Loop.LoopItemList[itemGroup.Loop.LoopItemList.Count - 1].dataIndex);
        LoopItemBase benlowLastItem = itemGroup.Loop.LoopItemList.Find(t => t.dataIndex == itemGroup.Loop.LoopItemList[itemGroup.Loop.LoopItemList.Count - 2].dataIndex);

        offy = lastItem.widget.height - benlowLastItem.widget.height / 2;

        return new Vector3(0, offy, 0);
    }

    /// <summary>
    /// After 0.1 seconds, jumps to the bottom when there are more than 3 messages and to the top
    /// otherwise. The value is first nudged off the target (0.99 or 0.01) so that Set sees a change
    /// when the bar is already there.
    /// </summary>
    IEnumerator Reposition(float time, Action act)
    {
        yield return new WaitForSeconds(time);
        if (itemData != null && itemData.Count > 0)
        {
            if (itemData.Count > 3)
            {
                if(scroll.verticalScrollBar.value == 1)
                    scroll.verticalScrollBar.value = 0.99f;
                scroll.verticalScrollBar.Set(1, true);
            }
            else
            {
                if(scroll.verticalScrollBar.value == 0)
                    scroll.verticalScrollBar.value = 0.01f;
                scroll.verticalScrollBar.Set(0, true);
            }
        }
    }

    /// <summary>
    /// Orders by time descending, so larger time values come first.
    /// </summary>
    int sortList(ChatInfo c1, ChatInfo c2)
    {
        if (c1.time > c2.time)
        {
            return -1;
        }
        else if (c1.time < c2.time)
        {
            return 1;
        }
        else
        {
            return 1;
        }
    }

    //发送聊天信息
    public void AddMessage()
    {
        if (leftTime > 0)
            return;

        if (string.IsNullOrEmpty(input.value))
        {
            DebugManager.AlertMsg("请输入聊天信息");
            return;
        }
        Singleton<ChatModel>.Instance.SendChat
            (ChatType.Guid,input.value,Singleton<UnionModel>.Instance.MyUnionID);
        leftTime = TimeUtility.LastSrvTimeNow() + leftConst * 1000;
        timeflag = 59;
        input.value = string.Empty;
    }

    /// <summary>
    /// Ends the cooldown and restores the send button's text.
    /// </summary>
    void initTime()
    {
        leftTime = 0;
        UIUtility.Safe_NGUI<UILabel>(ref Label_send, StrUtil.GetText("发送"));
    }

    /// <summary>
    /// Members with job NoOfficial are refused. For everyone else, the check list is requested and
    /// the view opens only when the server replies.
    /// </summary>
    void OnCheckListOpen()
    {
        UnionJobType postList = Singleton<UnionModel>.Instance.GetMyJob();
        if (postList == UnionJobType.NoOfficial)
        {
            DebugManager.AlertMsg("只有会长和副会长才有审核权限");
            return;
        }

        Singleton<NetMsgControl>.Instance.RequestGuildCheckList
            (()=>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionCheckListView);
            });        
    }

    /// <summary>
    /// Same job gate as the check list; the management view opens after the guild settings reply.
    /// </summary>
    void OnControlOpen()
    {
        UnionJobType postList = Singleton<UnionModel>.Instance.GetMyJob();
        if (postList == UnionJobType.NoOfficial)
        {
            DebugManager.AlertMsg("只有会长和副会长才有管理权限");
            return;
        }

        Singleton<NetMsgControl>.Instance.RequestGuildSetting
            (()=>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionMgrView);
            });
    }

    void CheckBadWord()
    {
        string value = BadWordFitler.Inst.ReplaceBadWord(input.value, '*');
        input.value = value;
    }

    int timeflag;
    /// <summary>
    /// Does nothing while the page is inactive, so the rows' own timers also pause. While leftTime
    /// is at or after server now, the send button shows the countdown; once it passes, initTime
    /// resets it. Every timegap calls the guild chat is refreshed again; for example, with entry 99
    /// equal to 5, that is every 300 calls.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (!IsActive)
            return;

        if (loop != null && loop.LoopItemList != null && loop.LoopItemList.Count > 0)
        {
            for (int i = 0; i < loop.LoopItemList.Count;i++ )
                loop.LoopItemList[i].Update();
        }

        if (btn_send != null)
        {
            if (leftTime > 0)
            {
                if (leftTime >= TimeUtility.LastSrvTimeNow())
                {
                   UIUtility.Safe_NGUI<UILabel>(ref Label_send, TimeUtility.EndTimeToDHMS(leftTime));
                }
                else if (leftTime != 0)
                {
                    initTime();
                }
            }
        }

        timeflag++;

        if (timeflag % timegap != 0)
            return;

        Singleton<ChatModel>.Instance.Resfresh(ChatType.Guid);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;

        if (obj.Equals(btn_check))
        {
            OnCheckListOpen();
        }
        else if (obj.Equals(btn_control))
        {
            OnControlOpen();
        }
        else if (obj.Equals(btn_send))
            AddMessage();
    }

    UILabel lb_check;
    UILabel lb_mgr;
    UILabel lb_input;
    /// <summary>
    /// Also resets the send button to its plain text, even during a cooldown, until the next Update
    /// writes the countdown again.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_check, StrUtil.GetText("审核"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_mgr, StrUtil.GetText("管理"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_input, StrUtil.GetText("请输入聊天信息"));
        UIUtility.Safe_NGUI<UILabel>(ref Label_send, StrUtil.GetText("发送"));
    }
}
