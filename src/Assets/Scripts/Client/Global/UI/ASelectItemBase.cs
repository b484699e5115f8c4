/// <summary>
/// Item with select and deselect hooks, used by UISelectGridGroup.
/// </summary>
public abstract class ASelectItemBase : AItemBase
{
    public virtual void InSelect()
    {
    }

    public virtual void NoSelect()
    {
    }
}
