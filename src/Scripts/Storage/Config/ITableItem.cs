/// <summary>
/// Rows implementing this expose an integer key through Key().
/// </summary>
public interface ITableItem
{
    int Key();
}
