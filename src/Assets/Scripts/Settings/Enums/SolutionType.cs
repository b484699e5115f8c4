/// <summary>
/// Three members numbered 0 to 2; None is the default value.
/// </summary>
public enum SolutionType
{
	None,
	Local,
	Other
}
