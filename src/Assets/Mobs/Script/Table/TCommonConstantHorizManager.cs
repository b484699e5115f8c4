/// <summary>
/// Specializes TableManager for TCommonConstantHoriz rows, returning "TCommonConstantHoriz" from
/// TableName.
/// </summary>
public class TCommonConstantHorizManager : TableManager<TCommonConstantHoriz, TCommonConstantHorizManager>
{
	public override string TableName ()
	{
		return "TCommonConstantHoriz";
	}
}
