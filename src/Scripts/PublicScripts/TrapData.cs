/// <summary>
/// Holds a unit's x, y, direction and type, which only this class and its subclasses can set.
/// Create builds and returns a new instance, casting the integer type to UnitType, and leaves the
/// receiver unchanged.
/// </summary>
public class UnitInfo {
    public int x { get; protected set; }
    public int y { get; protected set; }
    public int direction { get; protected set; }
    public UnitType type { get; protected set; }

    public UnitInfo Create(int x,int y,int direction,int type) {
        UnitInfo tData = new UnitInfo();
        tData.x = x;
        tData.y = y;
        tData.direction = direction;
        tData.type = (UnitType)type;
        return tData;
    }
}
public class TrapDataInfo : UnitInfo {
    
}
