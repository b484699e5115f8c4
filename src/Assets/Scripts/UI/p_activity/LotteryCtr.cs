/*
 * Runs the lottery wheel animation over eight slot objects. A coroutine steps a highlight around
 * the ring every waitTime seconds. After several full laps it stops on each queued prize slot
 * taken from LotteryMgr, plays a get effect and passes the slot index to the page's showGetTimes.
 * When no queued prize remains, it asks LotteryMgr to show the rewards and calls the page's
 * InitGetTimes. ActivityModel.IsLotteryPlaying is the shared flag that StartLottery checks; it is
 * cleared when the run ends, is stopped or the object is disabled. Init must run before
 * StartLottery.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LotteryCtr : MonoBehaviour
{
    private List<GameObject> ItemList;
    private List<GameObject> effectMove;
    private List<GameObject> effectGet;
    private List<TweenScale> baoji;

    //补充的大奖背景
    private string bu = "active_prize_bg";
    private string ye = "active_bigPrize_bg";

    private bool IsShowGetEffect = false;

    private float waitTime = 0.05f;
    private float waitEffect = 0.5f;
    private float showtime = 0.2f;

    private int moveIdx = 0;
    private int curIdx = 0;
    private int moveCount = 3;

    private LotteryPage LotteryView;

    private TActivityLuckDrawDrop prize;

    public void Init()
    {
        // Order matters: list index i holds slot i+1, which the slot-minus-one lookups in
        // CheckCurIdxPos rely on.
        ItemList = new List<GameObject>()
        {
            transform.Find("item1").gameObject,
            transform.Find("item2").gameObject,
            transform.Find("item3").gameObject,
            transform.Find("item4").gameObject,
            transform.Find("item5").gameObject,
            transform.Find("item6").gameObject,
            transform.Find("item7").gameObject,
            transform.Find("item8").gameObject,
        };

        effectMove = new List<GameObject>();
        effectGet = new List<GameObject>();
        baoji = new List<TweenScale>();

        foreach (var item in ItemList)
        {
            effectMove.Add(item.transform.Find("effect_move").gameObject);
            effectGet.Add(item.transform.Find("effect_get").gameObject);
            baoji.Add(item.transform.Find("spf").GetComponent<TweenScale>());
        }
    }

    public void StartLottery(LotteryPage view)
    {
        if (Singleton<ActivityModel>.Instance.IsLotteryPlaying) { return; }
        LotteryView = view;
        // The coroutine is started by name so that StopLottery can stop it with
        // StopCoroutine(string).
        StartCoroutine("DoLotteryMove");
    }

    public void StopLottery()
    {
        StopCoroutine("DoLotteryMove");
        Singleton<ActivityModel>.Instance.IsLotteryPlaying = false;
    }

    private IEnumerator DoLotteryMove()
    {
        moveIdx = 0;
        curIdx = 0;
        while (true)
        {
            if (!GameManager.instance.IsConnect) { StopLottery(); break; }
            yield return new WaitForSeconds(waitTime);

            moveIdx++;
            Singleton<ActivityModel>.Instance.IsLotteryPlaying = true;
            curIdx = moveIdx % ItemList.Count;

            // Prize checks begin only after more than moveCount full laps: with 8 items and
            // moveCount 3, the first check happens at moveIdx 32, since 32 / 8 = 4 > 3.
            if ((moveIdx / ItemList.Count) > moveCount)
            {
                //判断是否需要停止
                if (!CheckCurIdxPos())
                {
                    // This is reached once no queued prize remains, including when none was
                    // queued, and the pause lets the last effect play before rewards are shown.
                    yield return new WaitForSeconds(waitEffect);
                    //发送领取奖励列表请求数据
                    Singleton<LotteryMgr>.Instance.showGetReward();
                    IsShowGetEffect = false;
                    LotteryView.InitGetTimes();
                    break;
                }

                // After a prize stop, the highlight holds for waitEffect before it moves on.
                if (IsShowGetEffect) { yield return new WaitForSeconds(waitEffect); IsShowGetEffect = false; }
            }

            showMoveEffect(curIdx);
        }

        Singleton<ActivityModel>.Instance.IsLotteryPlaying = false;
    }

    public bool CheckCurIdxPos()
    {
        if (prize == null) { prize = Singleton<LotteryMgr>.Instance.GetQueueFirstItem(); }
        if (prize == null) { return false; }

        // Slots run 1 to 8 while curIdx wraps to 0, so slot 8 matches at curIdx 0. A prize in slot
        // 3 stops at curIdx 3 and lights item index 2.
        if (curIdx == prize.slot || (curIdx == 0 && prize.slot == 8))
        {
            IsShowGetEffect = true;
            showGetRewardEffect(prize.slot - 1);
            showGetTimes(prize.slot - 1);
            // Clearing prize makes the next call dequeue the following result, and returning false
            // ends the run when that was the last one.
            prize = null;
            if (!Singleton<LotteryMgr>.Instance.HavePrize) { return false; }
        }
        return true;
    }

    private void showMoveEffect(int idx)
    {
        var go = effectMove[idx];
        go.SetActive(true);

        // Each effect is hidden again after showtime seconds by its own DoHide coroutine.
        DelayFuncHandle(DoHide, showtime, go);

        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "lottery");
    }

    private void showGetRewardEffect(int idx)
    {
        var go = effectGet[idx];
        go.SetActive(true);
        DelayFuncHandle(DoHide, showtime, go);

        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "lottery_get");
    }

    private void showGetTimes(int idx)
    {
        LotteryView.showGetTimes(idx);
    }

    private void ShowBaoji(int idx, TActivityLuckDrawDrop item)
    {
    }

    private string getIconByNum(int num)
    {
        return "active_violentAttack_" + num;
    }

    private IEnumerator DoHide(float time, GameObject go)
    {
        yield return new WaitForSeconds(time);
        go.SetActive(false);
    }

    public void DelayFuncHandle(System.Func<float, GameObject, IEnumerator> func, float num, GameObject go)
    {
        StartCoroutine(func(num, go));
    }

    private void OnDisable()
    {
        Singleton<ActivityModel>.Instance.IsLotteryPlaying = false;
    }
}
