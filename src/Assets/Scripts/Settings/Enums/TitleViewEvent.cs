/// <summary>
/// Single member, EnterGameWorld, so it is also the default value 0.
/// </summary>
public enum TitleViewEvent
{
	EnterGameWorld
}
