/// <summary>
/// Specializes TableManager for TBeginnersGuide rows, returning "TBeginnersGuide" from TableName.
/// </summary>
public class TBeginnersGuideManager : TableManager<TBeginnersGuide, TBeginnersGuideManager>
{
	public override string TableName ()
	{
		return "TBeginnersGuide";
	}
}
