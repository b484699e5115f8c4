/// <summary>
/// Specializes the generic TableManager for TAchiTask rows, returning "TAchiTask" from the
/// TableName override.
/// </summary>
public class TAchiTaskManager : TableManager<TAchiTask, TAchiTaskManager>
{
	public override string TableName ()
	{
		return "TAchiTask";
	}
}
