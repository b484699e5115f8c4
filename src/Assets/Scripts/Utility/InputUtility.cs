/*
 * Reads touch state and turns screen positions into world points through the camera on the scene's
 * UICamera.
 */
using UnityEngine;

/// <summary>
/// 输入的工具
/// </summary>
public class InputUtility
{
    /// <summary>
    /// 是否触摸
    /// </summary>
    public static bool IsTouchDown
    {
        // True only on the frame the first touch begins; other touches are ignored.
        get { return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began; }
    }

    /// <summary>
    /// 将屏幕点转成UI坐标
    /// </summary>
    /// <param name="mousePos"></param>
    /// <returns></returns>
    public static Vector3 MousePointToUI(Vector3 mousePos)
    {
        // Searches the scene on every call.
        Camera NGUICamera = GameObject.FindObjectOfType<UICamera>().GetComponent<Camera>();
        if (null == NGUICamera) return Vector3.zero;

        return NGUICamera.ScreenToWorldPoint(mousePos);
    }
}
