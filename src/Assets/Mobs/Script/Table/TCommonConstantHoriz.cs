/// <summary>
/// Holds one TCommonConstantHoriz row whose type and value are both kept as strings; Key exposes
/// the lowercase id field.
/// </summary>
public class TCommonConstantHoriz : ITableItem    
{
	public int		id;
	public string		field;
	public string		type;
	public string		value;
	public string		des;
	public string		iospay;
	public string		googlepay;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion   
}
