/*
 * Maps message numbers to reader callbacks in one static table shared by every instance, and pools
 * readers in a static queue. GetObservers fills the table through the subclass's CollectObservers
 * only on its first call per instance. ObtainReader refills a pooled reader with the buffer, and
 * RecycleReader returns it to the queue.
 */
using System.Collections.Generic;

public class GCMessage {
	//设置处理回调
	public delegate void SocketCallbackFunc(MsgReader reader);
	//设置消息号和处理回调的映射
	public static Dictionary<int, SocketCallbackFunc> dicMessageMethod = new Dictionary<int, SocketCallbackFunc>();
	public bool hasCollected = false;
	protected virtual void CollectObservers() {}
	protected void Register(int cmd, SocketCallbackFunc excuter)
	{
		// A repeated number replaces the earlier callback, so the last registration wins.
		if (!dicMessageMethod.ContainsKey(cmd))
		{
			dicMessageMethod.Add(cmd, excuter);
		}
		else
		{
			dicMessageMethod[cmd] = excuter;
		}
	}
	public Dictionary<int, SocketCallbackFunc> GetObservers() {
		if (!hasCollected) {
			CollectObservers ();
			hasCollected = true;
		}
		return dicMessageMethod;
	}
	private static Queue<MsgReader> readerQueue = new Queue<MsgReader> ();
	public static MsgReader ObtainReader(byte[] buff){
		MsgReader reader = null;
		if (readerQueue.Count > 0) {
			reader = readerQueue.Dequeue ();
			reader.ClearStream ();
			// Rewinds first so the new buffer is written from offset zero.
			reader.ms.Seek (0, System.IO.SeekOrigin.Begin);
			reader.ms.Write (buff, 0, buff.Length);
		} else {
			reader = new MsgReader (buff);
		}

		return reader;
	}

	public static void RecycleReader(MsgReader reader){
		readerQueue.Enqueue (reader);
	}
}
