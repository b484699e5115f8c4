/*
 * Each tween step shows the rounded value between from and to on the label; 0 to 200 at 0.5 shows
 * 100.
 */
using UnityEngine;

/// <summary>
/// 数字滚动
/// </summary>
public class TweenNum : UITweener
{
    public int from;
    public int to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GetComponent<UILabel>().text = Mathf.RoundToInt(Mathf.Lerp(from, to, factor)).ToString();
    }
}
