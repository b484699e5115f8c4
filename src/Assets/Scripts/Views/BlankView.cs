/*
 * A view with no controls of its own. It restarts scene music01 when shown, and its binding method
 * adds no handlers but still passes on the base class result.
 */
using UnityEngine;
[AddComponentMenu("Scripts/Views/BlankView")]
public class BlankView : ViewBase {
    private static BlankView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.BlankView; }
    }

    public static BlankView instance
    {
        get
        {
            return m_instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }

        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
    }

}
