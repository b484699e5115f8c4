/// <summary>
/// Wraps an int that converts implicitly both ways, so it can stand wherever an int is used, and
/// prints as that int.
/// </summary>
public struct SafeInt
{
    private int value;

    public static implicit operator SafeInt(int value)
    {
        return new SafeInt { value = value };
    }

    public static implicit operator int(SafeInt safeInt)
    {
        return safeInt.value;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
