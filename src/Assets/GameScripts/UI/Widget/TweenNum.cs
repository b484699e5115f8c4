using UnityEngine;

// Counts the number shown by the UILabel on its object from one value to another.
public class TweenNum : UITweener
{
    public int from;
    public int to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GetComponent<UILabel>().text = Mathf.RoundToInt(Mathf.Lerp(from, to, factor)).ToString();
    }
}
