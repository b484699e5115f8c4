/// <summary>
/// Specializes TableManager for TActivitySevenDays rows, returning "TActivitySevenDays" from
/// TableName.
/// </summary>
public class TActivitySevenDaysManager : TableManager<TActivitySevenDays, TActivitySevenDaysManager>
{
	public override string TableName ()
	{
		return "TActivitySevenDays";
	}
}
