// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, UIPlayTween): a factor runs 0..1 over frames, sets the value, and fires onFinished at the end.
// Only TweenPosition's ends are set (by the code); a scale or alpha tween, whose ends no prefab gives, only takes its time.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mWait;
    bool mStarted;
    bool mReverse;

    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            return;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * (mReverse ? -1f : 1f);
        if (mReverse ? mFactor <= 0f : mFactor >= 1f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(mFactor, false);
        }
    }

    // Runs from the next frame on, toward 1 (forward) or 0 (reverse), from where it stands.
    public void Play(bool forward)
    {
        mReverse = !forward;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mReverse ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
    }
}

public class TweenAlpha : UITweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
    }
}

// Plays the tweens on its own object and fires onFinished once all of them are done.
public class UIPlayTween : MonoBehaviour
{
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int mActive;
    bool mForward;

    public void Play(bool forward)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        UITweener[] tweens = GetComponents<UITweener>();
        mActive = tweens.Length;
        mForward = forward == (playDirection != Direction.Reverse);
        foreach (UITweener tw in tweens)
        {
            tw.Play(forward == (playDirection != Direction.Reverse));
            if (resetOnPlay)
            {
                tw.ResetToBeginning();
            }
            EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
        }
    }

    void OnTweenFinished()
    {
        if (--mActive == 0)
        {
            // the target is hidden once played the way disableWhenFinished names
            if (disableWhenFinished != DisableCondition.DoNotDisable && mForward == (disableWhenFinished == DisableCondition.DisableAfterForward))
            {
                gameObject.SetActive(false);
            }
            EventDelegate.Execute(onFinished);
        }
    }
}
