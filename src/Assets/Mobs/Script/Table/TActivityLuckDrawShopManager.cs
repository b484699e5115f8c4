/// <summary>
/// Specializes TableManager for TActivityLuckDrawShop rows, returning "TActivityLuckDrawShop" from
/// TableName.
/// </summary>
public class TActivityLuckDrawShopManager : TableManager<TActivityLuckDrawShop, TActivityLuckDrawShopManager>
{
	public override string TableName ()
	{
		return "TActivityLuckDrawShop";
	}
}
