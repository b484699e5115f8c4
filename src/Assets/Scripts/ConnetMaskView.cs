/*
 * A singleton panel, marked as film and first-order at construction, whose refresh moves its
 * transform to z = -3500 while keeping its current x and y.
 */
using UnityEngine;

public class ConnetMaskView : APanelBase
{
    public ConnetMaskView()
    {
        isFilm = true;
        IsFirstOrder = true;
    }
    public static ConnetMaskView Instance { get { return Singleton<ConnetMaskView>.Instance; } }

    public override void Refresh()
    {
        Trans.localPosition = new Vector3(Trans.localPosition.x, Trans.localPosition.y, -3500);
    }

}
