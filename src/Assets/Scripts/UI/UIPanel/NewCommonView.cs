// The panel registered as UIPanelName.CommonView; no code opens it or asks anything of it.
public class NewCommonView : APanelBase
{
    public static NewCommonView Instance { get { return Singleton<NewCommonView>.Instance; } }
}
