/// <summary>
/// Table manager for TShield rows; TableName() returns "TShield".
/// </summary>
public class TShieldManager : TableManager<TShield, TShieldManager>
{
	public override string TableName ()
	{
		return "TShield";
	}
}
