/// <summary>
/// Holds the default cat skin id that CreatAllEntity passes to CreatCat for cats with no skin set.
/// </summary>
public static class CatSkinOffSet
{
    public const int DEFAULT_CAT = 601;
}
