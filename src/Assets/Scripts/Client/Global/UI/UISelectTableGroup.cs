/// <summary>
/// Reuses UISelectGridGroup unchanged, for items that derive from ASelectItemBase.
/// </summary>
public class UISelectTableGroup<T> : UISelectGridGroup<T> where T : ASelectItemBase
{
}
