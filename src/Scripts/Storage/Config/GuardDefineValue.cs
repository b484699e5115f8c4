/// <summary>
/// Groups guard code values in a nested enum that defines only the value 99.
/// </summary>
public static class GuardDefineValue
{
    //99 隐身守卫
    public enum Guard_Code
    {
        Codesite = 99,
    }
}
