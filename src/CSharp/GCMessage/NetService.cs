/*
 * Sends packets to a game server by HTTP POST and dispatches the reply messages by id. Send queues
 * each packet, and one Post coroutine sends them one at a time, waiting for each reply before the
 * next. Dispatch walks a reply as a run of messages, each a 2-byte id, a 4-byte length and a body,
 * and hands a reader to the registered handler. SetUrl must be called before the first Send.
 */
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏服连接:POST 到游戏频道地址,回包按 id 分发
/// </summary>
public class NetService : MonoBehaviour
{
	public static bool NET_MESSAGE_COMPRESS = false;
	public static bool NET_MESSAGE_ENCODE = false;

	private static NetService _instance;
	private string url;
	private Queue<byte[]> queue = new Queue<byte[]>();
	private bool sending;

	public static NetService instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("NetService").AddComponent<NetService>();
				// The object survives scene loads, so queued sends keep running.
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	public void SetUrl(string url)
	{
		this.url = url;
	}

	//GET url,失败时回调空
	public void StartNewCoroutine(string url, Action<string> callback, bool needWait)
	{
		StartCoroutine(Get(url, callback));
	}

	private IEnumerator Get(string url, Action<string> callback)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("NetService GET " + url.Split('?')[0] + " error: " + www.error);
		}
		// A failed GET passes an empty string to the callback, not null.
		callback(www.error == null ? www.text : string.Empty);
	}

	//按顺序逐个发送
	public void Send(byte[] packet)
	{
		queue.Enqueue(packet);
		// A running Post takes up the new packet from the queue, so only one Post runs at a time.
		if (!sending)
		{
			StartCoroutine(Post());
		}
	}

	private IEnumerator Post()
	{
		sending = true;
		try
		{
			while (queue.Count > 0)
			{
				WWW www = new WWW(url, queue.Dequeue());
				yield return www;
				if (www.error != null)
				{
					Debug.LogError("NetService POST " + url + " error: " + www.error);
				}
				else
				{
					Dispatch(www.bytes);
				}
			}
		}
		finally
		{
			// sending is reset so that the next Send starts a new coroutine.
			sending = false;
		}
	}

	//分发每个包
	public static void Dispatch(byte[] data)
	{
		int pos = 0;
		while (pos < data.Length)
		{
			int id = BinaryPrimitives.ReadInt16BigEndian(data.AsSpan(pos));
			int length = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(pos + 2));
			// Example: bytes 00 05 00 00 00 03 followed by three body bytes give id 5 and a 3-byte
			// body, and the next message starts 9 bytes later.
			MsgReader reader = GCMessage.ObtainReader(data.AsSpan(pos + 6, length).ToArray());
			pos += 6 + length;
			GCMessage.SocketCallbackFunc handler;
			if (GCMessage.dicMessageMethod.TryGetValue(id, out handler))
			{
				handler(reader);
			}
			else
			{
				Debug.LogWarning("NetService: no handler for message " + id);
			}
			// The reader is recycled as soon as the handler returns, so handlers must not keep it.
			GCMessage.RecycleReader(reader);
		}
	}
}
