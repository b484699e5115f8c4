/*
 * GCMessage subclass whose CollectObservers registers no message handlers.
 */
using System.Net.Sockets;
using UnityEngine;

public class AamacrosGCMessage : GCMessage
{
	protected override void CollectObservers()
	{
	}
}
