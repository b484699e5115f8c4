/*
 * Tracks the share-activity reply and drives the share reward flow. sendServerShare sets state 1,
 * and GetReward requests the reward only in that state; ShowReward then sets state 2 and removes
 * the share red point. An SDK callback of "1" reports the share to the task model and, while the
 * activity center is open, starts that claim.
 */
using System;
using UnityEngine;

public class ShareModel :Singleton<ShareModel>
{
    /// <summary>
    /// Null until InitData receives a non-zero activity id; every property reads through it.
    /// </summary>
    GC_Get_EvaluationSharing_ActivityInfo_Msg _Msg;
    public ShareModel(){}

    public int activeID{
        get{return _Msg.activityId;}
    }

    public int State
    {
        get { return _Msg.state;}
        set{_Msg.state = value;}
    }
    public int value
    {
        get{ return _Msg.value;}
    }
    public bool IsPushState
    {
        get{ return _Msg.pushState == 1;}
        // Setting false leaves pushState unchanged.
        set{if(value)_Msg.pushState = 1;}
    }
    public void ClearData()
    {
    }
    public GC_Get_EvaluationSharing_ActivityInfo_Msg Date
    {
        get{return _Msg;}
    }
    public void InitData(GC_Get_EvaluationSharing_ActivityInfo_Msg msg)
    {
        // A zero activity id is ignored and the previous message is kept.
        if (msg.activityId == 0)
            return;
        _Msg = msg;
        InitActivity();
        if (_Msg.pushState ==0)
            Singleton<ActivityModel>.Instance.SetBtnState(6, true);

        // If state is already 1 and pushState is 1, the reward is requested immediately.
        if(State == 1 && IsPushState)GetReward();
    }
    public void InitActivity()
    {
    }
    public void UpdateState()
    {
        _Msg.pushState = 1;
    }
    /// <summary>
    /// 点击推送完成以后存储并设置红点
    /// </summary>
    public void PushIsDone()
    {
        // Sends the request only while pushState is not 1; pushState itself is not changed here.
        if (!IsPushState)
        {
            Singleton<NetMsgControl>.Instance.RequestActivityShareState(null,null,true);
            Singleton<ActivityModel>.Instance.SetBtnState(6, false);
        }
    }
    public void sendServerShare()
    {
        _Msg.state = 1;
        GetReward();
    }
    public void GetReward()
    { 
        if(State == 1)
        {
            Singleton<NetMsgControl>.Instance.RequestActivityShareReward(() =>
            {
                Singleton<ActivityModel>.Instance.SetBtnState(6, false);
                
            },null,true);
            UnityEngine.Debug.Log("微信分享成功发送获得奖励消息");
        }
    }
    public void ShowReward(GC_Get_EvaluationSharing_ActivityReward_Msg msg)
    {
        _Msg.state = 2;
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, msg.globalRewardList, -3300);
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Share);
    }
    
    public void ShareImg(string path,int type)
    {
        ShareSdkConnector.Instance.ShareImage(path,new ShareCallBack(ShareCallBack));
    }
    public void ShareLink()
    {
        ShareSdkConnector.Instance.ShareLink(new ShareCallBack(ShareCallBack));
    }


    public void ShareCallBack(string msg)
    {
        // The SDK reports success as the string "1"; anything else is logged as failure.
        if (msg.Equals("1"))
        {
            Singleton<TaskModel>.Instance.SendWXShareToServer();
            if (ActiveCenterView.Instance.IsOpen)
                Singleton<ShareModel>.Instance.sendServerShare();
            UnityEngine.Debug.Log("=====SSDK分享成功回调=====");
        }
        else
        {
            UnityEngine.Debug.Log("=====SSDK分享失败回调=====");
        }
    }
}
