/*
 * Base behaviour for map units. Grid x and y map to world x and z, each step covers two
 * coordinates, and the midpoint must be a key in DataManager.loadedRail. Move animates toward a
 * point at a fixed speed, and OverlapOffset spreads units sharing a point around a small circle.
 * The virtual CheckMode_* methods form a Start/Update pair that modes poll; the defaults report
 * completion at once by returning true.
 */
using UnityEngine;

/// <summary>
/// 地图上的单位:一步走两格,中间格须在轨道上(x*100+y)
/// 方向 0上 1右 2下 3左
/// </summary>
public class Units : Entity
{
	/// <summary>
	/// Direction d adds DirX[d] and DirY[d] per coordinate: 0 is +y, 1 is +x, 2 is -y and 3 is -x.
	/// </summary>
	public static readonly int[] DirX = { 0, 1, 0, -1 };
	public static readonly int[] DirY = { 1, 0, -1, 0 };
	private const float Speed = 4f;

	public int frozenTime;
	public Vector3 dragDownPositon;
	public System.Action OnDragDown;

	//向(x,y)+offset走一步,到达时返回true
	public bool Move(int x, int y, Vector3 offset)
	{
		Vector3 target = new Vector3(x, GlobalDefine.UnitsHeight, y) + offset;
		Vector3 delta = target - transform.position;
		float step = Speed * Time.deltaTime;
		// Snapping to the target once within one frame's step makes the exact equality below
		// reachable.
		transform.position = delta.magnitude <= step ? target : transform.position + delta.normalized * step;
		return transform.position == target;
	}

	//同一点上多个单位的显示位置
	public Vector3 OverlapOffset(int num, int rank)
	{
		if (num <= 1)
		{
			return Vector3.zero;
		}
		// Units are spaced evenly on a circle of radius 0.3, e.g. num 4 and rank 1 give angle pi/2
		// and offset (0, 0, 0.3).
		float angle = Mathf.PI * 2f * rank / num;
		return new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * 0.3f;
	}

	//从(x,y)向d能否走step步(checkGard时不可有守卫)
	public bool CanMoveFowrd(int x, int y, int d, bool checkGard, int step)
	{
		for (int i = 0; i < step; i++)
		{
			// Rail keys are midpoint x*100+y, e.g. from (2,4) heading 1 the midpoint (3,4) is key
			// 304 and the landing point is (4,4).
			bool onRail = DataManager.instant.loadedRail.Contains((x + DirX[d]) * 100 + y + DirY[d]);
			x += DirX[d] * 2;
			y += DirY[d] * 2;
			// With checkGard, each landing point must also be free of guards. A step of 0 returns
			// true.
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

	//本回合不攻击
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
		// Only position and direction change. The other fields are copied from this unit's current
		// entry, which must exist.
		next.Init(x, y, direction, cur.type, cur.level, cur.isUpdate, cur.isRest, cur.onlyId, cur.useSkin, cur.IsVision);
		return next;
	}
}
