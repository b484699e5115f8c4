/// <summary>
/// Holds one row of the TAchiTask table as plain public fields with no logic of their own; Key
/// exposes the lowercase id field through ITableItem.
/// </summary>
public class TAchiTask : ITableItem    
{
	public int		id;
	public string		name;
	public string		desc;
	public int		type;
	public int		sort;
	public int		condition;
	public int		parameter1;
	public int		parameter2;
	public string		accountAward;
	public int		openCondition;
	public int		conditionPar1;
	public int		conditionPar2;
	public int		enable;
	public int		isShow;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
