/*
 * Binds one guild member row in a looping list: setObj looks up the child widgets once, then
 * Refresh fills them from a GuildRoleInfo and the row's position (dataIndex). The row gets a
 * different background when the entry's id equals the logged-in user's id, and only the first
 * three positions show a rank medal.
 */
using UnityEngine;
using System.Collections;

public class UnionBoxListItem : LoopItemBase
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

    public UnionBoxListItem()
    {

    }
    #region 初始化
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
        // "nor" and "choose" are alternative backgrounds; Refresh turns exactly one of them on,
        // depending on whether the row belongs to the current user.
        other = UIUtility.Control("nor", m_gameobj);
        myself = UIUtility.Control("choose", m_gameobj);
    }
    #endregion
    #region 刷新
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        itemInfo =data as GuildRoleInfo;

        UIUtility.Safe_NGUI(ref label_post, Singleton<UnionModel>.Instance.GetJobNameByPost(itemInfo.position));
        UIUtility.Safe_NGUI(ref Label_name, itemInfo.name);
        UIUtility.Safe_NGUI(ref cap_num, itemInfo.cup);
        UIUtility.Safe_NGUI(ref Label_state, itemInfo.id);
        // The displayed rank is one-based: dataIndex 0 gives the rank text formatted with 1, and
        // the same value picks the medal sprite on the next line.
        UIUtility.Safe_NGUI(ref rank_num, StrUtil.GetText("第{0}名", dataIndex + 1));
        UIUtility.Safe_NGUI(ref rank_icon, GameConst.GetRankIconByIdx(dataIndex + 1));
        UIUtility.Snap_Sprite(rank_icon, 1f, false);

        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, itemInfo.pic, itemInfo.id);

        other.SetActive(itemInfo.id != Singleton<UserModel>.Instance.UserId);
        myself.SetActive(itemInfo.id == Singleton<UserModel>.Instance.UserId);
        // The medal is visible for dataIndex 0, 1 and 2 only; the branch below moves the rank text
        // to match.
        rank_icon.gameObject.SetActive(dataIndex < 3);

        // With a medal the rank text sits at y -60.5, otherwise at y -10; both branches set the
        // position, so a row refreshed with a new index never keeps the earlier offset.
        if (dataIndex < 3)
        {
            rank_num.transform.localPosition = new Vector3(-5, -60.5f, 0);
        }
        else
        {
            rank_num.transform.localPosition = new Vector3(-5, -10f, 0);
        }
    }
    #endregion
    #region 点击方法
    /// <summary>
    /// The popup gets a name/id table; the current user gets the options from GetMySelfPower, and
    /// any other member gets options chosen by their position cast to UnionJobType.
    /// </summary>
    void ShowPopup()
    {
        Hashtable table = new Hashtable();
        table["name"] = itemInfo.name;
        table["id"] = itemInfo.id;

        if(itemInfo.id == Singleton<UserModel>.Instance.UserId)
        {
            Singleton<UIMgr>.Instance.ShowPopupTips(itemInfo.name, Singleton<UnionModel>.Instance.GetMySelfPower(), table);
        }
        else
        {
            UnionJobType jobType = (UnionJobType)itemInfo.position;
            Singleton<UIMgr>.Instance.ShowPopupTips(itemInfo.name, Singleton<UnionModel>.Instance.GetPopupByJob(jobType), table);
        }
    }
    #endregion
    #region 相应事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
    }
    #endregion
}
