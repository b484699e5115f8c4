/// <summary>
/// UIGroup subclass that adds no members of its own.
/// </summary>
public class UIGridGroup<T> : UIGroup<T> where T : AItemBase
{
}
