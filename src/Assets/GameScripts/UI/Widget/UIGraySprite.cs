using UnityEngine;

// A sprite that can be greyed out (a locked or unavailable icon).
public class UIGraySprite : UISprite
{
    public void SetGray()
    {
        color = Color.gray;
    }

    public void SetNormal()
    {
        color = Color.white;
    }
}
