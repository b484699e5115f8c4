/// <summary>
/// Implementers give a table's name and its data, typed only as object.
/// </summary>
public interface ITableManager
{
    string TableName();
    object TableData { get; }
}
