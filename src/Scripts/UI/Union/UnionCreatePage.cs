/*
 * Builds the page shown to a player with no guild: a grid of recommended guilds
 * (UnionCreateGroupItem) with join buttons, a button for another batch, a search-by-ID box, and a
 * create-guild flow. RefreshContent loads the recommended list from UnionModel; the "change batch"
 * and search requests replace the grid contents only after the server answers. Creating opens
 * UnionTipsView in input mode and, once confirmed, sends the name, then marks the center view as
 * having a guild and refreshes its current page.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnionCreateGroupItem : AItemBase
{
    #region 参数
    GameObject join;
    GameObject done;
    UILabel lb_done;
    UILabel lb_menber;
    
    UISprite icon;
    UILabel name;
    UILabel des;
    UILabel lb_join;
    UILabel member;
    UILabel cupNum;
    #endregion
    #region 数据
    /// <summary>
    /// The guild shown in this cell; Refresh sets it and OnJoin reads its id for the apply request.
    /// </summary>
    public GuildInfo ItemInfo;
    #endregion

    public UnionCreateGroupItem()
    {
        
    }
    #region 初始化
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        join = UIUtility.Control("btn_join", m_gameobj);
        done = UIUtility.Control("Label_done", m_gameobj);
        icon = UIUtility.GetComponent<UISprite>(Trans, "icon");
        name = UIUtility.GetComponent<UILabel>(Trans, "Label_title");
        des = UIUtility.GetComponent<UILabel>(Trans, "Label_desc");
        member = UIUtility.GetComponent<UILabel>(Trans, "mb_num");
        cupNum = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        lb_join = UIUtility.GetComponent<UILabel>(join.transform, "Label_join");
        lb_done = done.GetComponent<UILabel>();
        lb_menber = UIUtility.GetComponent<UILabel>(Trans, "mb_title");

        UIUtility.BindClickEvent(join, OnClick);
    }

    #endregion
    #region 刷新
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        ItemInfo = data as GuildInfo;


        // The description label is given the guild id.
        UIUtility.Safe_NGUI(ref des, ItemInfo.id);
        UIUtility.Safe_NGUI(ref name, ItemInfo.name);
        // Member count against the global cap, e.g. 12 members with MaxPeople 30 shows "12/30".
        UIUtility.Safe_NGUI(ref member, ItemInfo.num + "/" + Singleton<UnionModel>.Instance.MaxPeople);
        UIUtility.Safe_NGUI(ref cupNum, ItemInfo.cup);

        //需要公会头像的id
        UIUtility.Safe_NGUI(ref icon, Singleton<UnionModel>.Instance.GetUnionIconByID(int.Parse(ItemInfo.pic)).picturePreset);


        // Refresh always returns to the join state, so a cell reloaded with another guild does not
        // keep an earlier "applied" marker.
        join.SetActive(true);
        done.SetActive(false);

        UIUtility.Safe_NGUI(ref lb_join, StrUtil.GetText("加入"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("已申请"));
        UIUtility.Safe_NGUI(ref lb_menber, StrUtil.GetText("成员"));
    }
    #endregion
    
    #region 点击方法
    /// <summary>
    /// Stops when UnionCanOpen is false; a successful apply swaps the join button for the applied
    /// label without refetching the list.
    /// </summary>
    void OnJoin()
    {
        if(!Singleton<UnionModel>.Instance.UnionCanOpen())
            return;

        Singleton<NetMsgControl>.Instance.RequestGuildApply(ItemInfo.id, () =>
            {
                join.SetActive(false);
                done.SetActive(true);
            });
    }
    #endregion
    #region 相应事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;

        if(obj.Equals(join))
        {
            OnJoin();
        }
    }
    #endregion
}

public class UnionCreatePage : AItemBase
{
    #region 参数
    GameObject createUnion;
    GameObject nextGroup;
    GameObject search;
    UIInput input;
    UILabel union_des;
    string des;

    private List<GuildInfo> itemDate;
    private UIGridGroup<UnionCreateGroupItem> itemGroup;

    UILabel lb_title;
    UILabel lb_btnCreate;
    UILabel lb_change;
    UILabel lb_search;
    UILabel lb_searchTip;
    UILabel lb_hint;
    UILabel lb_input;
    UILabel lb_createTip;

    #endregion
    #region 属性
    
    public bool IsOpen
    {
        get { return m_gameobj != null && m_gameobj.activeInHierarchy; }
    }
	#endregion
    public UnionCreatePage():base()
    {
        
    }
    #region 初始化
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        createUnion = UIUtility.Control("btn_setup", m_gameobj);
        nextGroup = UIUtility.Control("btn_change", m_gameobj);
        search = UIUtility.Control("btn_search", m_gameobj);
        input = UIUtility.GetComponent<UIInput>(Trans, "input");
        union_des = UIUtility.GetComponent<UILabel>(Trans, "union_des");
       
        itemGroup = new UIGridGroup<UnionCreateGroupItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));

        UIUtility.BindClickEvent(createUnion, OnClick);
        UIUtility.BindClickEvent(nextGroup, OnClick);
        UIUtility.BindClickEvent(search, OnClick);

        des = Singleton<TCommonConstantHorizManager>.Instance.GetItem(77).value;
        // Starting cap; RefreshContent later sets it to the digit count of the first recommended
        // id.
        input.characterLimit = 8;

        // Strips line breaks and spaces on every change, so typed or pasted search text contains
        // neither.
        EventDelegate.Add(input.onChange, new EventDelegate.Callback(() =>
            {
                input.value = input.value.Replace("\n", string.Empty);
                input.value = input.value.Replace(" ", string.Empty);
            }));

        lb_title = UIUtility.GetComponent<UILabel>(Trans, "left_title");
        lb_btnCreate = UIUtility.GetComponent<UILabel>(createUnion.transform, "Label_setup");
        lb_change = UIUtility.GetComponent<UILabel>(nextGroup.transform, "Label_chenge");
        lb_search = UIUtility.GetComponent<UILabel>(search.transform, "Label_search");
        lb_searchTip = UIUtility.GetComponent<UILabel>(Trans, "Label_bg");
        lb_hint = UIUtility.GetComponent<UILabel>(Trans, "Label_tips");
        lb_input = UIUtility.GetComponent<UILabel>(input.transform, "Label_input");
        lb_createTip = UIUtility.GetComponent<UILabel>(Trans, "left_tip");
    }
    #endregion
    #region 显示
    public void RefreshContent(System.Action callBack = null)
    {
        itemDate = Singleton<UnionModel>.Instance.GetRecommendList();
        itemGroup.DefaultRefresh(itemDate, 0);
        if(itemDate.Count > 0)
        {
            // Limits input to the length of a guild id, e.g. a first id of 100234 gives 6; an
            // empty list keeps the earlier limit.
            input.characterLimit = itemDate[0].id.ToString().Length;
        }

        UIUtility.Safe_NGUI(ref union_des, StrUtil.GetText(des));
        RefreshLabel();

        if(callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    #endregion
    #region 点击方法
    void onCreateUnion()
    {
        if(!Singleton<UnionModel>.Instance.UnionCanOpen())
            return;

        // The panel's content is set in UnionCall, which ShowUI receives as its callback.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionTipsView, UnionCall);
    }

    void UnionCall(APanelBase panel)
    {
        // Input-mode prompt whose cost is CreateMoney in diamonds; the entered name goes on to
        // CreateDone.
        UnionTipsView.Instance.RefreshContent(UnionTipType.Input,6,StrUtil.GetText("创建公会"),StrUtil.GetText("是否创建一个公会?"), StrUtil.GetText("公会名字不能为空"), Singleton<UnionModel>.Instance.CreateMoney, GoodsType.DIAMOND, (string name) =>
            {
                CreateDone(name);
            });
    }

    void CreateDone(string name)
    {
        // On success: alert, set HaveUnion, close the tips view, then redraw the center view on
        // its current page with the new membership flag.
        Singleton<NetMsgControl>.Instance.RequestCreateUnion(name, () =>
            {
                DebugManager.AlertMsg("创建成功",true);
                UnionCenterView.Instance.HaveUnion = true;
                UnionTipsView.Instance.CloseUI();
                UnionCenterView.Instance.RefreshContent(UnionCenterView.Instance.CurShowPage);
            });
    }

    void onNextGroup()
    {
        // The grid is rebuilt only inside the callback, after the server has replaced the
        // recommended list.
        Singleton<NetMsgControl>.Instance.RequestUnionRecommendList(() =>
            {
                itemDate = Singleton<UnionModel>.Instance.GetRecommendList();
                itemGroup.DefaultRefresh(itemDate, 0);
            });
    }
    void onSearch()
    {
        if(string.IsNullOrEmpty(input.value))
        {
            DebugManager.AlertMsg("输入框不能为空", true);
            return;
        }

        // The text must parse as a long: "12ab" fails and alerts, while "100234" sends id 100234.
        long id = 0;
        bool isNumber = long.TryParse(input.value, out id);

        if (!isNumber)
        {
            DebugManager.AlertMsg("请输入正确格式的公会ID", true);
            return;
        }

        Singleton<NetMsgControl>.Instance.RequestSearchUnion(id, () =>
            {
                // An id above 0 means a guild was found; the grid then shows only that guild until
                // the recommended list is loaded again. A 0 id and the failure callback both show
                // the same not-found message.
                if(Singleton<UnionModel>.Instance.UnionInfoBySearch.id > 0)
                {
                    //可以查到公会
                    List<GuildInfo> tempData = new List<GuildInfo>();
                    tempData.Add(Singleton<UnionModel>.Instance.UnionInfoBySearch);
                    itemDate = tempData;

                    itemGroup.DefaultRefresh(itemDate, 0);

                }
                else
                {
                    DebugManager.AlertMsg("您所搜索的公会不存在", true);
                }
            }, () =>
                {
                    DebugManager.AlertMsg("您所搜索的公会不存在", true);
                });
    }
    #endregion
    #region 相应事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;

        if (obj.Equals(createUnion))
        {
            onCreateUnion();
        }
        else if (obj.Equals(nextGroup))
        {
            //换一批
            onNextGroup();
        }
        else if (obj.Equals(search))
        {
            //搜索
            onSearch();
        }
    }
    #endregion
    #region 翻译
    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("公会简介"));
        UIUtility.Safe_NGUI(ref lb_btnCreate, StrUtil.GetText("创建公会"));
        UIUtility.Safe_NGUI(ref lb_change, StrUtil.GetText("换一批"));
        UIUtility.Safe_NGUI(ref lb_search, StrUtil.GetText("搜索"));
        UIUtility.Safe_NGUI(ref lb_searchTip, StrUtil.GetText("搜索公会:"));
        UIUtility.Safe_NGUI(ref lb_createTip, StrUtil.GetText("这里可以创建公会哦"));
        UIUtility.Safe_NGUI(ref lb_hint, StrUtil.GetText("我们为您推荐了一些公会"));
        // defaultText is the placeholder the input shows while it is empty.
        input.defaultText = StrUtil.GetText("输入您想要搜索的公会ID");
    }
    #endregion
}
