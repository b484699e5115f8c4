/********************************************************************
	created:	2015/7/27 10:21:21
	filename: 	UnionMemberListItem.cs
	purpose:	列表成员
*********************************************************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// Loop-list row for one union member. The row's position in the list (dataIndex, zero-based) is
/// shown as the rank, and clicking the row opens a popup of actions.
/// </summary>
public class UnionMemberListItem : LoopItemBase
{

    UITexture head;
    UISprite rank_icon;
    UILabel rank_num;
    GameObject other;
    GameObject myself;
    UILabel label_post;
    UILabel Label_name;
    UILabel Label_state;

    UILabel cap_num;
    public GuildRoleInfo itemInfo;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        rank_icon = UIUtility.GetComponent<UISprite>(Trans, "rank_icon");
        rank_num = UIUtility.GetComponent<UILabel>(Trans, "rank_num");
        label_post = UIUtility.GetComponent<UILabel>(Trans, "label_post");       
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_state = UIUtility.GetComponent<UILabel>(Trans, "Label_state");
        cap_num = UIUtility.GetComponent<UILabel>(Trans, "cap_num");

        other = UIUtility.Control("nor", m_gameobj);
        myself = UIUtility.Control("choose", m_gameobj);

        UIUtility.BindClickEvent(m_gameobj,OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        itemInfo = data as GuildRoleInfo;
        UIUtility.Safe_NGUI<UILabel>(ref label_post,Singleton<UnionModel>.Instance.GetJobNameByPost(itemInfo.position));
        UIUtility.Safe_NGUI<UILabel>(ref Label_name,itemInfo.name);
        UIUtility.Safe_NGUI<UILabel>(ref cap_num,itemInfo.cup);
        UIUtility.Safe_NGUI<UILabel>(ref Label_state,itemInfo.id);

        // Ranks are one-based: dataIndex 0 shows as rank 1.
        UIUtility.Safe_NGUI<UILabel>(ref rank_num, StrUtil.GetText("第{0}名", dataIndex + 1));
        UIUtility.Safe_NGUI<UISprite>(ref rank_icon, GameConst.GetRankIconByIdx(dataIndex + 1));
        UIUtility.Snap_Sprite(rank_icon);
        // Only the top three (dataIndex 0 to 2) show a rank icon, and their rank text moves down
        // to y -60.5 beneath it; every other row keeps the text at y -10.
        rank_icon.gameObject.SetActive(dataIndex < 3);

        if (dataIndex < 3)
        {
            rank_num.transform.localPosition = new Vector3(-5, -60.5f, 0);
        }
        else
        {
            rank_num.transform.localPosition = new Vector3(-5, -10f, 0);
        }


        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, itemInfo.pic, itemInfo.id);


        // The local user's own row uses the choose background, and all other rows use nor.
        other.SetActive(!(itemInfo.id == Singleton<UserModel>.Instance.UserId));
        myself.SetActive((itemInfo.id == Singleton<UserModel>.Instance.UserId));
    }

    /// <summary>
    /// The popup gets the member's id and name. The user's own row offers the options from
    /// GetMySelfPower; other rows get options chosen by their position cast to UnionJobType.
    /// </summary>
    void ShowPopup()
    {
        Hashtable para = new Hashtable();
        para["id"] = itemInfo.id;
        para["name"] = itemInfo.name;

        if (itemInfo.id == Singleton<UserModel>.Instance.UserId)
        {
            Singleton<UIMgr>.Instance.ShowPopupTips(itemInfo.name,
                                                     Singleton<UnionModel>.Instance.GetMySelfPower(), 
                                                     para);
        }
        else
        {
            UnionJobType job = (UnionJobType)itemInfo.position;
            Singleton<UIMgr>.Instance.ShowPopupTips(itemInfo.name,
                                                     Singleton<UnionModel>.Instance.GetPopupByJob(job), 
                                                     para);
        }
    }

    /// <summary>
    /// Any click on the row itself opens the member popup.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        if (obj.Equals(m_gameobj))
        {
            ShowPopup();
        }
    }
}
