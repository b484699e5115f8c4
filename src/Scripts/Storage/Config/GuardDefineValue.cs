public static class GuardDefineValue
{
    // Element ids of guards with a meaning of their own: 99 is the vision (invisible) guard
    public enum Guard_Code
    {
        Codesite = 99,
    }
}
