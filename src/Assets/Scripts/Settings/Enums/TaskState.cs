/// <summary>
/// Values run 0 to 2, so a default TaskState is UnDone.
/// </summary>
public enum TaskState
{
	UnDone,
	UnGet,
	isGet
}
