// An item of UISelectGridGroup/UISelectTableGroup: the group calls InSelect on the chosen one, NoSelect on the others.
public abstract class ASelectItemBase : AItemBase
{
    public virtual void InSelect()
    {
    }

    public virtual void NoSelect()
    {
    }
}
