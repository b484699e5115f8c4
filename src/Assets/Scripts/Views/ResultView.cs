/// <summary>
/// A view that only reports its type as ViewType.ResultView.
/// </summary>
public class ResultView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.ResultView; }
    }
}
