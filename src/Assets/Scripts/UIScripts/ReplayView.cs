/// <summary>
/// A view of type ReplayView that exposes the last awakened instance through a static property,
/// which is null until Awake runs.
/// </summary>
public class ReplayView : ViewBase
{
    public UILabel StepLabel;

    static ReplayView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.ReplayView; }
    }

    public static ReplayView instance
    {
        get { return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }
}
