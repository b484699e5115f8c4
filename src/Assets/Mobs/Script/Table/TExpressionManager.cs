/// <summary>
/// Table manager for TExpression rows; TableName() returns "TExpression".
/// </summary>
public class TExpressionManager : TableManager<TExpression, TExpressionManager>
{
	public override string TableName ()
	{
		return "TExpression";
	}
}
