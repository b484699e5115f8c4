/// <summary>
/// Defines add, remove and handle hooks. EventDispatcher ranks listener methods whose target
/// implements this interface as Priority0.
/// </summary>
public interface IListenerEvent
{
    void AddEventListener();
    void RemoveEventListener();
    void OnHandle(BaseEvent evt);
}
