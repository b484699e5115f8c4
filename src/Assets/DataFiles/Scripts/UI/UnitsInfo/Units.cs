using UnityEngine;

// A unit on the map grid (cat, guard, door, box, item): moves between points and takes part in the battle turn.
// A step goes two grid cells, over the cell between, which must be on the map's rail (codes x * 100 + y).
// Directions: 0 up (+y), 1 right (+x), 2 down (-y), 3 left (-x).
public class Units : Entity
{
    public static readonly int[] DirX = { 0, 1, 0, -1 };
    public static readonly int[] DirY = { 1, 0, -1, 0 };
    private const float Speed = 4f;

    public int frozenTime;
    public Vector3 dragDownPositon;
    public System.Action OnDragDown;

    // Moves a step toward the point (x, y) plus offset; true once it stands there.
    public bool Move(int x, int y, Vector3 offset)
    {
        Vector3 target = new Vector3(x, 0.01f, y) + offset;
        Vector3 delta = target - transform.position;
        float step = Speed * Time.deltaTime;
        transform.position = delta.magnitude <= step ? target : transform.position + delta.normalized * step;
        return transform.position == target;
    }

    // Where the rank-th of num units standing on one point is drawn.
    public Vector3 OverlapOffset(int num, int rank)
    {
        if (num <= 1)
        {
            return Vector3.zero;
        }
        float angle = Mathf.PI * 2f * rank / num;
        return new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * 0.3f;
    }

    // Whether the rail goes on from (x, y) for step steps in direction d (and, if checkGard, no guard stands on them).
    public bool CanMoveFowrd(int x, int y, int d, bool checkGard, int step)
    {
        for (int i = 0; i < step; i++)
        {
            bool onRail = DataManager.instant.loadedRail.Contains((x + DirX[d]) * 100 + y + DirY[d]);
            x += DirX[d] * 2;
            y += DirY[d] * 2;
            if (!onRail || checkGard && DataManager.instant.PointExistGard(x, y))
            {
                return false;
            }
        }
        return true;
    }

    public virtual void CheckMode_CatGoStart()
    {
    }

    public virtual bool CheckMode_CatGoUpdate()
    {
        return true;
    }

    // true when the unit does not attack this turn
    public virtual bool CheckMode_GardAttackStart()
    {
        return true;
    }

    public virtual bool CheckMode_GardAttackUpdate()
    {
        return true;
    }

    public virtual void CheckMode_GardGoStart()
    {
    }

    public virtual bool CheckMode_GardGoUpdate()
    {
        return true;
    }

    public virtual bool CheckMode_GardDoSkill()
    {
        return true;
    }

    protected UnitsData NextData(int x, int y, int direction)
    {
        UnitsData cur = DataManager.instant.currentUnitsData[this];
        UnitsData next = new UnitsData();
        next.Init(x, y, direction, cur.type, cur.level, cur.isUpdate, cur.isRest, cur.onlyId, cur.useSkin, cur.IsVision);
        return next;
    }
}
