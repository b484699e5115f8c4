/// <summary>
/// Objects implementing this carry a readable and settable Age and expose OnPush and OnPop hooks.
/// </summary>
public interface IPoolMark
{
    int Age { set; get; }

    void OnPush();

    void OnPop();
}
