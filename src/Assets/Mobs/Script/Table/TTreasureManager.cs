/// <summary>
/// Table manager for TTreasure rows; TableName() returns "TTreasure".
/// </summary>
public class TTreasureManager : TableManager<TTreasure, TTreasureManager>
{
	public override string TableName ()
	{
		return "TTreasure";
	}
}
