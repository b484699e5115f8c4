// The skin the battle modes give the cat they create
public static class CatSkinOffSet
{
    public const int DEFAULT_CAT = 601;
}
