/// <summary>
/// Table manager for TTailyRecharge rows under that table name.
/// </summary>
public class TTailyRechargeManager : TableManager<TTailyRecharge, TTailyRechargeManager>
{
	public override string TableName ()
	{
		return "TTailyRecharge";
	}
}
