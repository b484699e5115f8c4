// Stand-in for NGUI's input side: UIEventListener, UIButton and UICamera. A click is SendMessage("OnClick") on the touched object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnSelect(bool selected)
    {
        if (onSelect != null)
        {
            onSelect(gameObject, selected);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public class UIButton : MonoBehaviour
{
    // Enabled means its collider (if it has one) takes touches.
    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            // With no collider at all this stub gives true while the component is enabled, whereas
            // NGUI's UIButton reports a button without a collider as disabled.
            return enabled && (c == null || c.enabled);
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }
}

public class UICamera : MonoBehaviour
{
    static Camera mCamera;
    public bool useTouch = true;
    public bool useMouse = true;

    // The camera of the scene's UICamera (the one that handles the UI's touches).
    public static Camera currentCamera
    {
        get
        {
            if (mCamera == null)
            {
                UICamera ui = FindObjectOfType<UICamera>();
                mCamera = ui == null ? null : ui.GetComponent<Camera>();
            }
            return mCamera;
        }
    }
}
