/// <summary>
/// Union is 1 and Friend 2; no member has the default 0.
/// </summary>
public enum UnionPageType
{
	Union=1,
	Friend,
}
