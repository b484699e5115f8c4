/*
 * Each tween step sets the bar to the interpolated value; 0.2 to 0.8 at factor 0.5 gives 0.5.
 */
using UnityEngine;

/// <summary>
/// 进度条渐变
/// </summary>
public class TweenProgressBarValue : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GetComponent<UIProgressBar>().value = Mathf.Lerp(from, to, factor);
    }
}
