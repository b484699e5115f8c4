using UnityEngine;

// The click cool-down UIUtility.BindClickEvent puts on a button: after a click its collider takes no touch for cd seconds.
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
