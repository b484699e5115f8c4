// The selectable items of a UITable (see UISelectGridGroup).
public class UISelectTableGroup<T> : UISelectGridGroup<T> where T : ASelectItemBase
{
}
