/*
 * ResetPosition resets the UIScrollView on this object or a parent, if there is one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILoop : MonoBehaviour
{
    public List<LoopItemBase> LoopItemList = new List<LoopItemBase>();

    //回到第一行
    public void ResetPosition()
    {
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }
}
