/*
 * Empty CGMessage subclass with no send methods of its own.
 */
using System.Net.Sockets;
using UnityEngine;

public class AamacrosCGMessage : CGMessage
{
}
