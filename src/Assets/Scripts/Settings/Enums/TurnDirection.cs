/// <summary>
/// none is 0; left, right and back follow as 1 to 3.
/// </summary>
public enum TurnDirection
{
    none=0,
    left,
    right,
    back
}
