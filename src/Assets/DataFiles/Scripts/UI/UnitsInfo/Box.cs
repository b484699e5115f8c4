/// <summary>
/// Units subclass with no members of its own.
/// </summary>
public class Box : Units
{
}
