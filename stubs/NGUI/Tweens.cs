// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, UIPlayTween): a factor runs 0..1 over frames, sets the value, and fires onFinished at the end.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mWait;
    bool mStarted;
    bool mReverse;

    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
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
        if (style == Style.Loop && mFactor > 1f)
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mReverse = !mReverse;
        }
        if (style == Style.Once && (mReverse ? mFactor <= 0f : mFactor >= 1f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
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
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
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
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = from * (1f - factor) + to * factor;
        }
    }
}

// Plays the tweens on tweenTarget (itself by default) and fires onFinished once all of them are done.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int mActive;
    bool mForward;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        UITweener[] tweens = go.GetComponents<UITweener>();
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
                (tweenTarget == null ? gameObject : tweenTarget).SetActive(false);
            }
            EventDelegate.Execute(onFinished);
        }
    }
}
