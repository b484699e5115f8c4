/*
 * Screen-space UI tag that follows a world-space master every frame unless solo is set, and
 * destroys itself once the master is gone. Subclasses reuse Pos and Pos1, override the bind and
 * unbind hooks, and call PlayBtnClickSound to push a click sound notification.
 */
using UnityEngine;

public class UITag : MonoBehaviour
{
    public Transform master;
    public GameObject Pos;
    public GameObject Pos1;
    public Vector3 offest;
    public Vector2 vec2;
    public bool solo;

    void Start()
    {

    }

    void Update()
    {
        if (!solo)
        {
            // Unity's null check is also true after the master object has been destroyed, so the
            // tag removes itself then.
            if (master == null)
            {
                Destroy(gameObject);
            }
            else
            {
                // The world point plus offset is projected to screen pixels and its depth is
                // dropped. The next line centres it on the screen and scales it by RootHeight over
                // screen height. For example, on a 1080-pixel-high screen with RootHeight 720, a
                // point 300 pixels right of centre lands at x 200.
                vec2 = Camera.main.WorldToScreenPoint(master.position + offest);
                transform.localPosition = new Vector2((vec2.x - Screen.width / 2f) * (GameManager.RootHeight * 1.0f / Screen.height), (vec2.y - Screen.height / 2f) * (GameManager.RootHeight * 1.0f / Screen.height));
            }
        }
    }

    public virtual bool BindUIEventListeners()
    {
       return true;
    }
    public virtual void UnbindUIEventListeners()
    {
    }

	protected void PlayBtnClickSound()
	{
		Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
	}
}
