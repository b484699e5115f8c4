// The items of a UIGrid (see UIGroup).
public class UIGridGroup<T> : UIGroup<T> where T : AItemBase
{
}
