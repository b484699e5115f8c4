// Stand-in for NGUI's layout and scrolling (UIGrid, UITable, UIScrollView, UIDragScrollView, SpringPanel, UIWrapContent): positions are computed plainly from cell sizes and widget bounds.
using System;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start()
    {
        Reposition();
    }

    // Active children in order, left to right on one line.
    public void Reposition()
    {
        int x = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    public Vector2 padding;

    void Start()
    {
        Reposition();
    }

    // Active children in order, one a row, each placed by its widgets' bounds plus padding.
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 min = b.center - b.extents, max = b.center + b.extents;
            t.localPosition = new Vector3(padding.x - min.x, y - padding.y - max.y, t.localPosition.z);
            y -= b.size.y + padding.y * 2f;
        }
    }
}

// The content moves with the transform while the panel's clip offset moves the opposite way, so the view stays put.
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement;
    public bool restrictWithinPanel = true;
    public UIProgressBar verticalScrollBar;
    public Action onDragFinished;
    public Action onMomentumMove;
    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    void Start()
    {
        if (verticalScrollBar != null)
        {
            EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        }
    }

    void OnScrollBar()
    {
        SetDragAmount(0f, verticalScrollBar.value, false);
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    // Shows the part of the content at (x, y): 0 = left/top edge, 1 = right/bottom edge, along the axes it moves on.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        if (b.size.x == 0f || b.size.y == 0f)
        {
            return;
        }
        Vector4 r = panel.baseClipRegion;
        Vector2 co = panel.clipOffset;
        float cx = r.x + co.x, cy = r.y + co.y;
        float ox = movement == Movement.Vertical ? cx : Mathf.Lerp(b.center.x - b.extents.x + r.z * 0.5f, b.center.x + b.extents.x - r.z * 0.5f, x);
        float oy = movement == Movement.Horizontal ? cy : Mathf.Lerp(b.center.y + b.extents.y - r.w * 0.5f, b.center.y - b.extents.y + r.w * 0.5f, y);
        MoveRelative(new Vector3(cx - ox, cy - oy, 0f));
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }

    // Bounds are measured afresh each time, so there is nothing cached to drop.
    public void InvalidateBounds()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

// Moves a panel toward a target over frames, shifting the clip offset back so the view stays put.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    public Action onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = before + (target - before) * (1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime));
        bool done = Vector3.Distance(after, target) < 0.1f;
        if (done)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - (after.x - before.x), co.y - (after.y - before.y));
        if (done && onFinished != null)
        {
            onFinished();
        }
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
}
