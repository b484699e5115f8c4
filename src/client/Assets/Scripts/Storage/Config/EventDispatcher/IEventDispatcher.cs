/*
 * EventDispatcher fulfils this contract: query, add and remove Action<BaseEvent> listeners per
 * type string, and dispatch events.
 */
using System;

/// <summary>
/// 事件分发机制
/// </summary>
public interface IEventDispatcher
{
	bool HasEventListener(string type);
	void AddEventListener(string type, Action<BaseEvent> listener);
	void RemoveEventListener(string type, Action<BaseEvent> listener);
	void DispatchEvent(BaseEvent evt);

}
