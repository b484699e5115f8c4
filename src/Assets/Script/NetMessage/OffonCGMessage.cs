/*
 * Declares a request class for this group that defines no send methods, only an empty constructor.
 */
using System.Net.Sockets;

public class OffonCGMessage : CGMessage
{
	public OffonCGMessage()
	{
	}
	
}
