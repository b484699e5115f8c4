/*
 * Drives an NGUI UIScrollView whose rows are pooled GameObjects, each wrapped in a U item that is
 * created by reflection. Init hooks the drag, momentum and clip-move events of the scroll view and
 * works out the visible UI size from UIRoot. Items come from GetItem, which reuses hidden objects
 * from a queue or instantiates the prefab under parent; Dequeue sends them back to the queue.
 * Positions map to item indexes and back through the cell width or height, measured from the
 * scroll view's starting local position, so MoveToIndex and the index lookups share that origin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Activator = System.Activator;

public class ScrollCtrl<T, U> where U : AItemBase
{
    private UIScrollView scroll;
    private UIPanel panel;
    private List<T> dataList;
    private List<U> itemList;
    private Dictionary<int, U> UDict;
    /// <summary>
    /// Maps every object ever instantiated by CreateItem to its wrapper; entries are never removed,
    /// so pooled objects are listed here too.
    /// </summary>
    private Dictionary<GameObject, U> itemDict;
    /// <summary>
    /// Hidden objects waiting for reuse; GetItem takes from the front.
    /// </summary>
    private Queue<GameObject> itemQua;
    private GameObject prefab;
    private GameObject parent;
    private Vector2 panelSize;
    private Vector2 rootView;
    private Vector2 panelOffset;
    /// <summary>
    /// Local position of the scroll view at construction; index and position math measure offsets
    /// from it.
    /// </summary>
    private Vector3 panelLocalPos;

    private Vector3 lastPos;
    //滚动的方向
    private bool isHorizontal = false;
    //每一个Item的宽和高 以及x、y的间距：
    private float width;
    private float height;
    //排序时，这2个值非常重要，每个数据data对应的物体宽度
    private int intervalX;
    private int intervalY;
    /// <summary>
    /// Width and height are the cell size used to turn offsets into indexes and back; both are used
    /// as divisors, so they should be non-zero.
    /// </summary>
    public ScrollCtrl(UIScrollView scrollView, GameObject itemPrefab, GameObject parent, float widget = 0, float height = 0,
        int intervalX = 0, int intervalY = 0)
    {
        this.scroll = scrollView;
        this.panel = this.scroll.panel;
        this.prefab = itemPrefab;
        this.parent = parent;
        this.width = widget;
        this.height = height;
        this.intervalX = intervalX;
        this.intervalY = intervalY;
        Init();
    }

    /// <summary>
    /// Takes the cell size from the grid and leaves spacing at zero.
    /// </summary>
    public ScrollCtrl(UIScrollView scrollView, GameObject itemPrefab, GameObject parent, UIGrid grid)
    {
        this.scroll = scrollView;
        this.panel = this.scroll.panel;
        this.prefab = itemPrefab;
        this.parent = parent;
        this.width = grid.cellWidth;
        this.height = grid.cellHeight;
        this.intervalX = 0;
        this.intervalY = 0;
        Init();
    }

    private void Init()
    {
        itemQua = new Queue<GameObject>();
        itemList = new List<U>();
        itemDict = new Dictionary<GameObject, U>();
        UDict = new Dictionary<int, U>();
        panelSize = scroll.panel.GetViewSize();
        //给scrollview赋拖拽事件的方法
        scroll.onMomentumMove = OnDragEvent;
        scroll.onDragFinished = OnDragEvent;
        scroll.panel.onClipMove += OnClipMove;
        isHorizontal = scroll.movement == UIScrollView.Movement.Horizontal ? true : false;

        panelOffset = scroll.panel.clipOffset;
        panelLocalPos = scroll.transform.localPosition;
        // Converts screen pixels to UI units through the root's active height; e.g. activeHeight
        // 720 on a 1920x1080 screen gives 0.667, so rootView becomes 1280 x 720.
        var fScale = (float) scroll.GetComponentInParent<UIRoot>().activeHeight/Screen.height;
        var nViewW = Mathf.CeilToInt(Screen.width*fScale);
        var nViewH = Mathf.CeilToInt(Screen.height * fScale);
        rootView = new Vector2(nViewW, nViewH);
    }

    /// <summary>
    /// 拖动事件驱动，指责分配
    /// </summary>
    public void OnDragEvent()
    {
        // Movement since the last accepted drag; the y component is used when it is non-zero,
        // otherwise x.
        var pos = lastPos - scroll.transform.localPosition;
        var val = -1.0f;
        val = pos.y != 0 ? pos.y : pos.x;
        // Vertical lists ignore a positive difference and horizontal lists a negative one; in
        // those cases lastPos is left unchanged.
        if (val > 0 && !isHorizontal)
        {
            return;
        }
        if (val < 0 && isHorizontal)
        {
            return;
        }
        // Springs the panel toward its own current position, which settles it where it is; Begin
        // starts at strength 13, which is then lowered to 8.
        var springPanel = SpringPanel.Begin(panel.gameObject, panel.transform.localPosition, 13.0f);
        springPanel.strength = 8;
        lastPos = scroll.transform.localPosition;
    }

    public void DefaultRefresh(List<T> list)
    {
        // Only stores the reference; no items are built here.
        dataList = list;
    }

    private void OnClipMove(UIPanel uiPanel)
    {
        int itemNum = (int)(rootView.x / width) + 2;
        var nIndex = GetIndexByPosition(uiPanel.transform.localPosition);
    }

    void CreateItemList()
    {
        scroll.DisableSpring();
        // Cells needed to span the UI width, plus two; e.g. 1280 / 200 = 6.4, truncated to 6,
        // gives 8.
        int itemNum = (int)(rootView.x/width)+2;
        int index = GetIndexByPosition(scroll.transform.localPosition);
        for (int i = index; i < itemNum; i++)
        {
            if (itemList.Count < i)
            {
                // This lookup holds because every object GetItem returns was registered in
                // itemDict by CreateItem.
                var coor = itemDict[GetItem()];
                itemList.Add(coor);
            }
            else
            {
                
            }
        }
    }

    private int GetIndexByPosition(Vector3 pos)
    {
        int nIndex = 0;
        float curPos = (scroll.transform.localPosition.x - panelLocalPos.x);
        // Offset from the starting x divided by the cell width and truncated toward zero: an
        // offset of 250 with width 100 gives 2, and -250 gives -2.
        nIndex = (int) (curPos / width);
        return nIndex;
    }

    private GameObject GetItem()
    {
        GameObject item;
        if (itemQua.Count <= 0)
        {
            item = CreateItem();
        }
        else
        {
            item = itemQua.Dequeue();
        }
        // Activated whether new or pooled, so callers always receive a visible object.
        item.SetActive(true);
        return item;
    }
    private void Dequeue(GameObject item)
    {
        itemQua.Enqueue(item);
        item.SetActive(false);
    }
    /// <summary>
    /// Queues every object in itemDict; an object already in the queue is added again, so this
    /// expects all items to be in use.
    /// </summary>
    private void DequeueAll()
    {
        foreach (var item in itemDict)
        {
            Dequeue(item.Key);
        }
    }


    private GameObject CreateItem()
    {
        GameObject go = GameObject.Instantiate(prefab);
        go.SetActive(true);
        Attach(parent.transform, go, true);
        // Activator.CreateInstance<U> needs U to have a public parameterless constructor and
        // throws MissingMethodException otherwise.
        U coor = Activator.CreateInstance<U>();
        coor.setObj(go);
        // Keyed by the wrapper's own m_gameobj, which is also the object handed back to GetItem.
        itemDict.Add(coor.m_gameobj, coor);
        return coor.m_gameobj;
    }
    private void Attach(Transform trans, GameObject child, bool isIncludeScale = false)
    {
        // Assigning parent keeps the world position, so local position and rotation are reset
        // right after to place the child at the parent's origin.
        child.transform.parent = trans;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        if (isIncludeScale)
        {
            child.transform.localScale = Vector3.one;
        }
    }

    public void MoveToIndex(int idx,bool tween = false)
    {
        Vector3 vec = GetPositionByIndex(idx);
        // MoveRelative takes a delta, so the target is the start position plus the index offset,
        // minus where the view is now.
        scroll.MoveRelative(panelLocalPos + vec - scroll.transform.localPosition);
    }

    private Vector3 GetPositionByIndex(int idx)
    {
        Vector3 vec = Vector3.zero;
        if (isHorizontal)
        {
            // Horizontal content moves left to reveal later cells, hence the negative x; e.g.
            // index 3 with width 100 gives x = -300. Vertical content moves up, giving a positive
            // y.
            float x =  idx*width;
            vec = new Vector3(-x, 0, 0);
        }
        else
        {
            float y = idx * height;
            vec = new Vector3(0, y, 0);
        }
        return vec;
    }
}
