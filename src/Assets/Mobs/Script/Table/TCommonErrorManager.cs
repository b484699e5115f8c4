/// <summary>
/// Specializes TableManager for TCommonError rows, returning "TCommonError" from TableName.
/// </summary>
public class TCommonErrorManager : TableManager<TCommonError, TCommonErrorManager>
{
	public override string TableName ()
	{
		return "TCommonError";
	}
}
