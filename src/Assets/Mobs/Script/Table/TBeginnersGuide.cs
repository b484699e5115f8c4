/// <summary>
/// Holds one TBeginnersGuide row made only of integer fields; Key exposes ID through ITableItem,
/// while groupID and stepID are separate fields that Key does not include.
/// </summary>
public class TBeginnersGuide : ITableItem
{
	public int		ID;
	public int		groupID;
	public int		stepID;
	public int		isForced;
	public int		openEvent;
	public int		openArgument;
	public int		openArgument2;
	public int		finishEvent;
	public int		finishArgument;
	public int		finishArgument2;
	public int		presentation;
	public int		tipDialogID;
	public int		isPause;
	public int		stopGuideID;
	public int		goOnID;
	public int		flySign;
	public int		functionID;
	public int		autoFocus;
	public int		tipText;

    public int Key ()
	{
		return ID;
	}
}
