// Stand-in for NGUI's helpers NGUITools (children, layers) and NGUIMath (colors, pivots, widget bounds).
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab under parent, at its origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform, false);
        go.name = prefab.name;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayer(child.gameObject, layer);
        }
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go.GetComponentInParent<T>();
    }

    // Children leave the parent at once and are destroyed at the end of the frame.
    public static void DestroyChildren(this Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}

public static class NGUIMath
{
    public static Color HexToColor(uint val)
    {
        return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
    }

    // (0,0) = bottom-left, (1,1) = top-right.
    public static Vector2 GetPivotOffset(UIWidget.Pivot pivot)
    {
        int i = (int)pivot;
        return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return WidgetBounds(trans, trans);
    }

    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        return WidgetBounds(trans, null);
    }

    // Bounds of the active widgets under trans, in relativeTo's space (world space when null).
    static Bounds WidgetBounds(Transform trans, Transform relativeTo)
    {
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(relativeTo == null ? trans.position : Vector3.zero, Vector3.zero);
        }
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1f;
        foreach (UIWidget w in widgets)
        {
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = relativeTo == null ? corner : relativeTo.InverseTransformPoint(corner);
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
