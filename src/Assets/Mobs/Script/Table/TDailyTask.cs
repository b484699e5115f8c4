/// <summary>
/// Daily task row: TAchiTask fields plus an active value.
/// </summary>
public class TDailyTask : TAchiTask
{
	public int		active;
}
