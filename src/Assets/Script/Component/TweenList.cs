/*
 * Plays every tween in a list forward and raises OnFinished once each tween has reported
 * finishing, counting completions in one shared counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenList:MonoBehaviour
{
    public List<UITweener> UITweenList;
    private int tweenFinishCount=0;
    public  System.Action  OnFinished;
    public void Play(bool direction)
    {
        tweenFinishCount = 0;
        foreach (var item in UITweenList)
        {
            item.PlayForward();
            item.SetOnFinished(OnPlayShowAnimEnd);
        }
    }

    void OnPlayShowAnimEnd()
    {
        tweenFinishCount++;
        // With an empty list this callback never runs, so OnFinished never fires.
        if (tweenFinishCount == UITweenList.Count)
        {
            tweenFinishCount = 0;
            if (OnFinished != null) OnFinished();
        }
    }
}
