/// <summary>
/// Creates a new MsgWriter for the given message id on each call.
/// </summary>
public class CGMessage
{
	public static MsgWriter msgWriter;

	public static MsgWriter ObtainWriter(int id)
	{
		return new MsgWriter(id);
	}
}
