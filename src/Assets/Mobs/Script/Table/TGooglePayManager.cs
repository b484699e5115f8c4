/// <summary>
/// Table manager for TGooglePay rows; TableName() returns "TGooglePay".
/// </summary>
public class TGooglePayManager : TableManager<TGooglePay, TGooglePayManager>
{
	public override string TableName ()
	{
		return "TGooglePay";
	}
}
