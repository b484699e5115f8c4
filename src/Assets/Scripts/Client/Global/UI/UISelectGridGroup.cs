// A group with one selected item: InSelect on it, NoSelect on the others.
public class UISelectGridGroup<T> : UIGroup<T> where T : ASelectItemBase
{
    T selectItem;

    public int getSelectIdx
    {
        get { return CurList.IndexOf(selectItem); }
    }

    // -1 (or any index out of the list) selects nothing
    public int SelectItemIndex
    {
        set { setSelectItem(value >= 0 && value < CurList.Count ? CurList[value] : null); }
    }

    public void setSelectItem(T item)
    {
        selectItem = item;
        foreach (T one in CurList)
        {
            if (one == item)
            {
                one.InSelect();
            }
            else
            {
                one.NoSelect();
            }
        }
    }
}
