using System.Collections.Generic;
using UnityEngine;

// The list component of a UILoopGroup: the items shown, in row order.
public class UILoop : MonoBehaviour
{
    public List<LoopItemBase> LoopItemList = new List<LoopItemBase>();

    // back to the first row: the scroll view holding the list goes to its start
    public void ResetPosition()
    {
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }
}
