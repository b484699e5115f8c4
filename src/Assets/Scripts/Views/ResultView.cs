// The old result view (ViewType.ResultView); DataManager asks whether it is the current view.
public class ResultView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.ResultView; }
    }
}
