/// <summary>
/// Four directions numbered 0 to 3 in order up, right, down, left.
/// </summary>
public enum WorldDiretion
{
	up=0,
	right,
	down,
	left,
}
