/*
 * Extension forms of UIUtility calls, so a GameObject can bind or remove click events and a
 * Transform can find named child components directly; needCD defaults to true.
 */
using UnityEngine;

public static class UIUtilityExtension
{
    public static GameObject BindClickEvent(this GameObject obj, UIEventListener.VoidDelegate call, bool needCD = true)
    {
        return UIUtility.BindClickEvent(obj, call, needCD);
    }

    public static void RemoveClickEvent(this GameObject obj)
    {
        UIUtility.RemoveClickEvent(obj);
    }

    public static T GetComponent<T>(this Transform trans, string name) where T : Component
    {
        return UIUtility.GetComponent<T>(trans, name);
    }
}
