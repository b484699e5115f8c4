using UnityEngine;

// Moves the UIProgressBar on its object from one value to another.
public class TweenProgressBarValue : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GetComponent<UIProgressBar>().value = Mathf.Lerp(from, to, factor);
    }
}
