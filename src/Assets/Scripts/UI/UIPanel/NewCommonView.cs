/// <summary>
/// A panel with no behavior beyond APanelBase, reached through its Singleton instance.
/// </summary>
public class NewCommonView : APanelBase
{
    public static NewCommonView Instance { get { return Singleton<NewCommonView>.Instance; } }
}
