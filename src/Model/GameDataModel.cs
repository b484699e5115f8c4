/*
 * Plain data holders: IntIntPair carries two ints, and UnitsData carries one unit's position,
 * direction, type, level, flags, skin and long id.
 */
using UnityEngine;

public class IntIntPair
{
    public int num0;
    public int num1;
}
public class UnitsData
{
    /// <summary>
    /// Copies every argument into its field in one call; isVision defaults to false, and isUpdata
    /// is stored in isUpdate.
    /// </summary>
    public void Init(int x, int y, int direction, int type, int level, int isUpdata, int isRest, long onlyId, int useSkin, bool isVision = false)
    {
        this.x = x;
        this.y = y;
        this.direction = direction;
        this.type = type;
        this.level = level;
        this.isUpdate = isUpdata;
        this.isRest = isRest;
        this.onlyId = onlyId;
        this.useSkin = useSkin;
        this.IsVision = isVision;
    }

    public int x;
    public int y;
    public int direction;
    public int type;
    public int level;
    public int isUpdate;
    public int isRest;
    public int useSkin;
    public bool IsVision;
    public long onlyId;
}
