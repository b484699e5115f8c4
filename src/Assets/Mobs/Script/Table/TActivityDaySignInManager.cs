/// <summary>
/// Specializes TableManager for TActivityDaySignIn rows, returning "TActivityDaySignIn" from
/// TableName.
/// </summary>
public class TActivityDaySignInManager : TableManager<TActivityDaySignIn, TActivityDaySignInManager>
{
	public override string TableName ()
	{
		return "TActivityDaySignIn";
	}
}
