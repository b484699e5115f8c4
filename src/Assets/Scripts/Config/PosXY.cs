/// <summary>
/// A pair of integer x and y coordinates, set together by the constructor.
/// </summary>
public struct PosXY
{
    public int x;
    public int y;

    public PosXY(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
