/// <summary>
/// Keeps one selected item in CurList, calling InSelect on it and NoSelect on every other item.
/// </summary>
public class UISelectGridGroup<T> : UIGroup<T> where T : ASelectItemBase
{
    T selectItem;

    public int getSelectIdx
    {
        get { return CurList.IndexOf(selectItem); }
    }

    //-1 不选中
    public int SelectItemIndex
    {
        // An out-of-range index selects nothing; with three items, setting 5 makes all three
        // NoSelect.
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
