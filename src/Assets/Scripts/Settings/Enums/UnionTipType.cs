/// <summary>
/// Two members: Text is 0 (the default) and Input is 1.
/// </summary>
public enum UnionTipType
{
	Text,
	Input,
}
