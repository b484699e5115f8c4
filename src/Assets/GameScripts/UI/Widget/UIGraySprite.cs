/*
 * Sprite greyed out by a gray tint and restored with white.
 */
using UnityEngine;

/// <summary>
/// 可置灰的图标
/// </summary>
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
