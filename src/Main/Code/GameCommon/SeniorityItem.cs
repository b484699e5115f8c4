/*
 * Fills one ranking-list row from a RankingInfo record. setObj must run first: it caches the row's
 * child widgets by name, and Refresh then uses those fields without null checks. Refresh hides
 * every medal marker and value label, then shows one value label chosen by
 * SeniorityList.CurSenority and one marker chosen by the entry's rank. The head texture is filled
 * in through a download callback.
 */
using UnityEngine;


public class SeniorityItem : AItemBase
{
    UITexture Head;                //玩家头像

    UILabel PlayerID;              //玩师ID

    UILabel PlayerName;            //玩家姓名

    UILabel RankingLev;            //玩家名次

    GameObject Sort1;              //玩家名次标记1

    GameObject Sort2;              //玩家名次标记2

    GameObject Sort3;              //玩家名次标记3    

    GameObject Common;             //玩家名次标记4

    UILabel GetCupLabel;           //获得奖杯数

    UILabel GetGoldLabel;          //累计获得

    UILabel LostGoldLabel;         //累计损失

    RankingInfo _info;

    public override void setObj(GameObject obj)
    {
        // The lookups below read Trans and m_gameobj, so the base call comes first.
        base.setObj(obj);
        Head = UIUtility.GetComponent<UITexture>(Trans, "Head");
        PlayerID = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        PlayerName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        RankingLev = UIUtility.GetComponent<UILabel>(Trans, "CommonLev");
        GetCupLabel = UIUtility.GetComponent<UILabel>(Trans, "GetCupLabel");
        GetGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "GetGoldLabel");
        LostGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "LostGoldLabel");

        Sort1 = UIUtility.Control( "Medal1", m_gameobj);
        Sort2 = UIUtility.Control( "Medal2", m_gameobj);
        Sort3 = UIUtility.Control( "Medal3", m_gameobj);
        Common = UIUtility.Control( "MedalCommon", m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        // data must be a RankingInfo; otherwise the cast yields null and the next line throws.
        _info = data as RankingInfo;

        DataManager.instant.DownLoadHead(_info.image, x =>
        {
            UIUtility.Safe_NGUI(ref Head, x);
        });

        // Clearing every marker first means a repeated Refresh leaves only the current rank's
        // marker visible.
        Sort1.SetActive(false);
        Sort2.SetActive(false);
        Sort3.SetActive(false);
        Common.SetActive(false);

        UIUtility.Safe_NGUI(ref PlayerID, _info.uid);
        UIUtility.Safe_NGUI(ref PlayerName, (_info.name));
        // If CurSenority is not 1, 2 or 3, all three value labels stay hidden.
        GetCupLabel.gameObject.SetActive(false);
        GetGoldLabel.gameObject.SetActive(false);
        LostGoldLabel.gameObject.SetActive(false);
        // 1 shows the cup count, 2 the total gold gained, 3 the total gold lost, each formatted by
        // Utils.GetNumToStr.
        switch (SeniorityList.CurSenority)
        {
            case 1:
                UIUtility.Safe_NGUI(ref GetCupLabel, Utils.GetNumToStr(_info.value));
                GetCupLabel.gameObject.SetActive(true);
                break;
            case 2:
                UIUtility.Safe_NGUI(ref GetGoldLabel, Utils.GetNumToStr(_info.value));
                GetGoldLabel.gameObject.SetActive(true);
                break;
            case 3:
                UIUtility.Safe_NGUI(ref LostGoldLabel, Utils.GetNumToStr( _info.value));
                LostGoldLabel.gameObject.SetActive(true);
                break;
        }

        // For example, ranking 5 shows the Common marker with the text "第5名". For ranks 1 to 3,
        // RankingLev is left unchanged.
        switch (_info.ranking)
        {
            case 1:
                Sort1.SetActive(true);
                break;                           
            case 2:                              
                Sort2.SetActive(true);           
                break;                           
            case 3:                              
                Sort3.SetActive(true);           
                break;                           
            default:                             
                Common.SetActive(true);          
                UIUtility.Safe_NGUI(ref RankingLev, "第"+_info.ranking+"名");
                break;
        }
    }

}
