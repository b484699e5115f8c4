/*
 * Turns the collider off for cd seconds after a click so repeated clicks are ignored.
 * FindComponent must be called first, or clicks have no effect.
 */
using UnityEngine;

/// <summary>
/// 按钮点击冷却
/// </summary>
public class ButtonCDEvent : MonoBehaviour
{
    public float cd = 0.5f;
    Collider box;

    public void FindComponent()
    {
        box = GetComponent<Collider>();
    }

    void OnClick()
    {
        if (box != null && box.enabled)
        {
            box.enabled = false;
            Invoke("EndCD", cd);
        }
    }

    void EndCD()
    {
        box.enabled = true;
    }
}
