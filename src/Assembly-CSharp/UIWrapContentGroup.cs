/*
 * Shows a long index range, minIndex through maxIndex, in a grid under an NGUI scroll view while
 * keeping only a small pool of recycled child Transforms. CacheScrollView finds the panel and
 * scroll view, takes the orientation from the scroll movement and sizes the pool from the visible
 * panel area. CacheChildList then reuses or clones that many children, and ResetChildPositions
 * lays them out on the grid. Awake runs this setup and then hooks OnMove to the panel's clip
 * movement. On each move, WrapContent shifts any child that has left the visible span by one full
 * pool length and reports the item's new index through onInitializeItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIWrapContentGroup : MonoBehaviour
{
    /// <summary>
    /// Used only when wrapping horizontally, and called twice per moved child. A forward move with
    /// realIndex 10 and 8 children passes (true, 3) and then (false, 11). A backward move with
    /// realIndex 2 passes (true, 2) and then (false, 10).
    /// </summary>
    public System.Action<bool, int> OnChangeItem;
	
	/// <summary>
	/// While this is true, WrapContent re-initializes every child where it stands and moves none of
	/// them. Awake clears it after the first sort.
	/// </summary>
	public bool mFirstTime = true;
    
    private Transform mTrans;
    private UIPanel mPanel;
    public UIScrollView mScroll;
    public bool mHorizontal;

    private GameObject cloneObj;

    private List<Transform> mChildren = new List<Transform>();
    /// <summary>
    /// CacheScrollView overwrites this with a count derived from the panel size.
    /// </summary>
    public int maxChildNum = 1;

    public int cellWidth = 100;
    public int cellHeight = 100;
    /// <summary>
    /// This is the number of cells per row when scrolling vertically, or per column when scrolling
    /// horizontally. Awake raises it to at least 1.
    /// </summary>
    public int maxPerLine = 1;

    /// <summary>
    /// CacheChildList sets this when the index range needs at least a full pool. When it is false,
    /// every item already has its own child and WrapContent only refills them.
    /// </summary>
    public bool mIsEndLess = false;
	/// <summary>
	/// Callback that will be called every time an item needs to have its content updated.
	/// The 'wrapIndex' is the index that would fall into the 0-(children.Length-1) range.
	/// The 'realIndex' is typically the value you want to display. Realistically it ranges
	/// from 0 to infinity, so you can do 'realIndex % 10' to cause the list to repeat instead
	/// of constantly growing. If not using infinite looping, then it's simply the index within
	/// the list (also just to have the same code work in both cases).
	/// </summary>
	public UIWrapContent.OnInitializeItem onInitializeItem;
	//最小
	public int minIndex = 0;
	//最大
	public int maxIndex = 0;

    public bool hideInactive;
	
	/// <summary>
	/// Children cache.
	/// </summary>

    public List<Transform> ChildList
    {
        get
        {
            return mChildren;
        }
    }

    /// <summary>
    /// This is the template that CacheChildList instantiates when there are too few children. When
    /// it is unset, CacheScrollView uses the first child instead.
    /// </summary>
    public GameObject CloneObj 
    {
        set
        {
            cloneObj = value;
        }
    }
    /// <summary>
    /// The sort runs before onClipMove is hooked, so the first build does not go through OnMove.
    /// </summary>
    void Awake()
    {
        SortBasedOnScrollMovement();

        if (mScroll != null)
        {
            if (mPanel == null) {
                mPanel = mScroll.GetComponent<UIPanel>();
            }

            mPanel.onClipMove = OnMove;
        }
        // This clamp keeps the divisions and modulo operations by maxPerLine in the layout and
        // wrap math away from zero.
        maxPerLine = Mathf.Max(1, maxPerLine);
		mFirstTime = false;
    }

    protected virtual void OnMove (UIPanel panel)
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public virtual void SortBasedOnScrollMovement ()
    {
		// When the scroll view cannot be set up, the children are left untouched.
		if(!CacheScrollView())
            return;
        CacheChildList();
        ResetChildPositions();
    }

    [ContextMenu("SortOnly")]
    public virtual void ResetSortBasedOnScrollMovement()
    {
        // Re-lays out the existing pool without rebuilding it, then resets the scroll position.
        if (!CacheScrollView())
            return;
        ResetChildPositions();
        mScroll.ResetPosition();
    }

    public void CacheChildList()
    {
        // Restriction is switched off while children are added or hidden, then restored and the
        // position reset at the end.
        mScroll.restrictWithinPanel = false;

        mChildren.Clear();
        int i = 0;
		// Example: with minIndex 0, maxIndex 49 and maxChildNum 12, num is 12 and the list wraps.
		// With maxIndex 4, num is 5, so all items fit and no wrapping is used. An empty range
		// gives num 0 or less, so every child is hidden.
		int num = System.Math.Min(maxIndex - minIndex + 1, maxChildNum);
        mIsEndLess = false;
        if(num >= maxChildNum)
            mIsEndLess = true;
        // The child count is read before the loop, so only children that already existed are
        // reused and the rest are cloned.
        int count = mTrans.childCount;
        while (i < num)
        {
            Transform t = null;
            if (i < count)
            {
                t = mTrans.GetChild(i);
            }
            else
            {
                t = GameObject.Instantiate(cloneObj).transform;
                UIUtility.Attach(transform, t.gameObject);
            }
            // Each child is named after its pool slot, not its data index.
            t.name = i.ToString();
            t.gameObject.SetActive(true);
            
            mChildren.Add(t);
            ++i;
        }
        // Children beyond the needed count are deactivated rather than destroyed.
        for (; i < mTrans.childCount; i++)
        {
            mTrans.GetChild(i).gameObject.SetActive(false);
        }

        mScroll.restrictWithinPanel = true;
        mScroll.ResetPosition();

    }

    protected virtual void ResetChildPositions()
    {
        // Example with maxPerLine 3 and 100-unit cells: slot 5 goes to (200, -100) when vertical
        // and to (100, -200) when horizontal. Rows grow downward along negative y.
        for (int i = 0, imax = mChildren.Count; i < imax; ++i)
        {
            Transform t = mChildren[i];

            if(!mHorizontal)
                t.localPosition = new Vector3(i % maxPerLine * cellWidth, -(i / maxPerLine) * cellHeight, 0f);
            else
                t.localPosition = new Vector3(i / maxPerLine * cellWidth, -(i % maxPerLine) * cellHeight, 0f);
        }
    }
	
	/// <summary>
	/// Passes each child's pool slot, plus the data index leftIndex plus that slot, without moving
	/// any child.
	/// </summary>
	public void FillContent(int leftIndex)
	{
		for(int m = 0; m < mChildren.Count; m++)
		{
			if (onInitializeItem != null)
			{
				onInitializeItem.Invoke(mChildren[m].gameObject, m, leftIndex + m);
			}
		}
	}
	
    /// <summary>
    /// Wrap all content, repositioning all children as needed.
    /// </summary>

    public virtual void WrapContent()
    {
        // When the whole range fits in the pool, each scroll just re-initializes the children with
        // indices 0 through Count-1.
        if (!mIsEndLess)// 不使用循环时
        {
			FillContent(0);
            return;
        }

        // This is the number of pool lines. For example, 12 children with 3 per line give 4 lines,
        // so with 100-unit cells extents is 200 and distance is 400, the full pool length.
        int line = (mChildren.Count - 1) / maxPerLine + 1;
        float extents = mHorizontal ? cellWidth * 0.5f * line : cellHeight * 0.5f * line;

        // 获取当前可见范围
        Vector3[] corners = mPanel.worldCorners;
        // The corners are converted into this transform's local space so they can be compared with
        // the children's localPosition.
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }

        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        bool allWithinRange = true;
        float distance = extents * 2f;

        if (!mHorizontal)
        {
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];

                if (mFirstTime)
                {
                    UpdateItem(t, i);
                }
                else
                {
                    float distanceY = t.localPosition.y - center.y;

                    // A child more than extents below the center jumps up by one pool length. For
                    // example, with center.y -250 and extents 200, a child at y -500 moves to
                    // -100.
                    if (distanceY < -extents)
                    {
                        Vector3 pos = t.localPosition;
                        pos.y += distance;
                        distanceY = pos.y - center.y;

                        // The data index is recovered from the new position. Row comes from the
                        // negated y, column from x offset by 1, and realIndex is row times
                        // maxPerLine plus column.
                        int row = -Mathf.RoundToInt(pos.y / cellHeight);
                        int column = Mathf.RoundToInt((pos.x + 1) / cellWidth);
                        int realIndex = row * maxPerLine + column;
                        // A move is accepted only if the new index lies within minIndex through
                        // maxIndex, or if the two are equal, which disables the bound. Otherwise
                        // the child stays put and the range end is flagged.
                        if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))// 同一个就刷新
                        {
                            t.localPosition = pos;
                            UpdateItem(t, i);
                        }
                        else
                        {
                            allWithinRange = false;
                        }
                    }
                    else if (distanceY > extents)
                    {
                        // This mirrors the upward case: a child more than extents above the center
                        // drops by one pool length.
                        Vector3 pos = t.localPosition;
                        pos.y -= distance;
                        distanceY = pos.y - center.y;

                        int row = -Mathf.RoundToInt(pos.y / cellHeight);
                        int column = Mathf.RoundToInt((pos.x + 1) / cellWidth);
                        int realIndex = row * maxPerLine + column;
                        if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))// 同一个刷新
                        {
                            t.localPosition = pos;
                            UpdateItem(t, i);
                        }
                        else
                        {
                            allWithinRange = false;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0, imax = mChildren.Count; i < imax; ++i)
            {
                Transform t = mChildren[i];

                if (mFirstTime)
                {
                    UpdateItem(t, i);
                }
                else
                {
                    float distanceX = t.localPosition.x - center.x;
                    if (distanceX < -extents)
                    {
                        Vector3 pos = t.localPosition;
                        pos.x += distance;
                        distanceX = pos.x - center.x;

                        // In horizontal mode, column-major order gives realIndex as column times
                        // maxPerLine plus row.
                        int column = Mathf.RoundToInt((pos.x + 1) / cellWidth);
                        int row = -Mathf.RoundToInt(pos.y / cellHeight);

                        int realIndex = column * maxPerLine + row;
                        if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))// 同一个就刷新
                        {
                            t.localPosition = pos;
                            UpdateItem(t, i);
                            if (OnChangeItem != null)
                            {
                                OnChangeItem(true, (realIndex - (ChildList.Count - 1)));
                                OnChangeItem(false, (realIndex + 1));
                            }
                        }
                        else
                        {
                            allWithinRange = false;
                        }
                    }
                    else if (distanceX > extents)
                    {
                        Vector3 pos = t.localPosition;
                        pos.x -= distance;
                        distanceX = pos.x - center.x;

                        int column = Mathf.RoundToInt((pos.x + 1) / cellWidth);
                        int row = -Mathf.RoundToInt(pos.y / cellHeight);

                        int realIndex = column * maxPerLine + row;
                        if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))// 同一个刷新
                        {
                            t.localPosition = pos;
                            UpdateItem(t, i);
                            if (OnChangeItem != null)
                            {
                                OnChangeItem(true, realIndex);
                                OnChangeItem(false, realIndex + ChildList.Count);
                            }
                        }
                        else
                        {
                            allWithinRange = false;
                        }
                    }
                }
            }
        }
        // Panel restriction is turned on only when some child was held back at an end of the
        // range. Otherwise it stays off so the view can scroll past the pool's current bounds.
        // Bounds are then invalidated to account for the moved children.
        mScroll.restrictWithinPanel = !allWithinRange;
        mScroll.InvalidateBounds();
    }

    /// <summary>
    /// Derives the data index from the item's position, choosing the axis by scroll movement rather
    /// than mHorizontal. Example for vertical: position (200, -300) with 100-unit cells and 3 per
    /// line gives row 3, column 2 and index 11. When the movement is neither vertical nor
    /// horizontal, no callback is made.
    /// </summary>
    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            if (mScroll.movement == UIScrollView.Movement.Vertical)
            {
                int row = -Mathf.RoundToInt(item.localPosition.y / cellHeight);
                int column = Mathf.RoundToInt((item.localPosition.x + 1) / cellWidth);
                int realIndex = row * maxPerLine + column;
                onInitializeItem(item.gameObject, index, realIndex);
            }
            else if (mScroll.movement == UIScrollView.Movement.Horizontal)
            {
                int column = Mathf.RoundToInt(item.localPosition.x / cellWidth);
                // The horizontal branch adds the 1 to y instead of x.
                int row = -Mathf.RoundToInt((item.localPosition.y + 1) / cellHeight);
                int realIndex = column * maxPerLine + row;
                onInitializeItem(item.gameObject, index, realIndex);
            }
        }
    }

    /// <summary>
    /// Returns false when there is no template and no child, when the panel has no UIScrollView, or
    /// when the movement is neither horizontal nor vertical. mHorizontal is overwritten here from
    /// the scroll movement.
    /// </summary>
    protected bool CacheScrollView ()
    {
        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel.GetComponent<UIScrollView>();

		// The template is chosen before the scroll view is checked, so it may be set even when
		// this method returns false.
		if(cloneObj == null)
		{
			if(transform.childCount == 0)
				return false;
			cloneObj = transform.GetChild(0).gameObject;
		}
        if (mScroll == null)
        {
            return false;
        }
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            return false;
        }

        // 获取当前可见的长宽
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }
        if (!mHorizontal)
        {
            float panelHeight = corners[1].y - corners[0].y;
            // Pool size is the number of visible lines rounded up, plus one spare line, times
            // maxPerLine. For example, a height of 450 with 100-unit cells and 3 per line gives (5
            // + 1) × 3 = 18.
            maxChildNum = System.Convert.ToInt32((System.Math.Ceiling(panelHeight / cellHeight) + 1) * maxPerLine);
        }
        else
        {
            float panelWidth = corners[2].x - corners[1].x;
            maxChildNum = System.Convert.ToInt32((System.Math.Ceiling(panelWidth / cellWidth) + 1) * maxPerLine);
        }

        return true;
    }
}
