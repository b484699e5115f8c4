using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 守卫:沿轨道巡逻,到尽头掉头,攻击前方下一点的猫
/// </summary>
public class Gard : Units
{
	public bool isCheckMode_GardAttack;
	public bool isCheckMode_GardAttack_Move;
	public bool isCheckMode_GardAttack_Attack;
	public Vector3 CheckMode_GardAttack_OverlapOffset;
	public System.Action OnClick;
	public System.Action OnLongClick;

	private bool isGardGo;
	private Vector3 gardGoOffset;
	private float pressTime = -1f;

	//按住一秒为长按
	void Update()
	{
		// Without a long-press listener the timer stays reset, so time held before a listener is
		// bound does not count.
		if (OnLongClick == null)
		{
			pressTime = -1f;
			return;
		}
		RaycastHit hit;
		// The ray uses layer mask 1 and must hit this guard's own collider.
		bool onMe = Input.GetMouseButton(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1) && hit.collider.gameObject == gameObject;
		// pressTime is -1 when not pressed, 0 on the first pressed frame, then grows by frame
		// time.
		pressTime = onMe ? (pressTime < 0f ? 0f : pressTime + Time.deltaTime) : -1f;
		if (pressTime >= GlobalDefine.LongClickTime)
		{
			// After the reset, a button still held restarts at 0 on the next frame and fires again
			// after another LongClickTime.
			pressTime = -1f;
			OnLongClick();
		}
	}

	public virtual UnitsData GoRule()
	{
		UnitsData cur = DataManager.instant.currentUnitsData[this];
		if (CanMoveFowrd(cur.x, cur.y, cur.direction, false, 1))
		{
			return NextData(cur.x + DirX[cur.direction] * 2, cur.y + DirY[cur.direction] * 2, cur.direction);
		}
		// At a dead end the guard stays put and reverses, e.g. direction 3 becomes (3+2)%4 = 1.
		return NextData(cur.x, cur.y, (cur.direction + 2) % 4);
	}

	//攻击时走到猫的位置
	public virtual UnitsData AttackRule()
	{
		UnitsData cur = DataManager.instant.currentUnitsData[this];
		// A frozen guard stays on its point whatever the cat does.
		if (frozenTime <= 0 && CanAttack(cur.x, cur.y, cur.direction))
		{
			return NextData(cur.x + DirX[cur.direction] * 2, cur.y + DirY[cur.direction] * 2, cur.direction);
		}
		return NextData(cur.x, cur.y, cur.direction);
	}

	//猫未隐身且在(x,y)方向d的下一点
	public virtual bool CanAttack(int x, int y, int d)
	{
		foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.currentUnitsData)
		{
			// Only the first Cat met in the enumeration is checked and its result is returned.
			// With no cat present the method returns false.
			Cat cat = each.Key as Cat;
			if (cat != null)
			{
				// The cat must sit two coordinates ahead with a rail at the midpoint. An invisible
				// or hidden cat is never attacked.
				return !cat.isInvisible && !cat.afterIsHide && each.Value.x == x + DirX[d] * 2 && each.Value.y == y + DirY[d] * 2
					&& CanMoveFowrd(x, y, d, false, 1);
			}
		}
		return false;
	}

	public override bool CheckMode_GardAttackStart()
	{
		UnitsData next = DataManager.instant.nextUnitsData[this];
		int numAndRank = DataManager.instant.PointExistUnitsNumAndRank(next.x, next.y, DataManager.instant.nextUnitsData, this);
		CheckMode_GardAttack_OverlapOffset = OverlapOffset(numAndRank / 100, numAndRank % 100);
		isCheckMode_GardAttack = true;
		isCheckMode_GardAttack_Move = true;
		isCheckMode_GardAttack_Attack = false;
		// A frozen guard spends one frozen turn per call and returns true, the same as a guard
		// that does not attack.
		if (frozenTime > 0)
		{
			frozenTime--;
			return true;
		}
		UnitsData cur = DataManager.instant.currentUnitsData[this];
		if (!CanAttack(cur.x, cur.y, cur.direction))
		{
			return true;
		}
		isCheckMode_GardAttack_Attack = true;
		// false tells the caller this guard attacks this turn. In the base class, true means no
		// attack.
		return false;
	}

	public override bool CheckMode_GardAttackUpdate()
	{
		if (!isCheckMode_GardAttack)
		{
			return true;
		}
		UnitsData next = DataManager.instant.nextUnitsData[this];
		if (isCheckMode_GardAttack_Move && !Move(next.x, next.y, CheckMode_GardAttack_OverlapOffset))
		{
			return false;
		}
		if (isCheckMode_GardAttack_Attack)
		{
			Cat cat = null;
			foreach (Units units in DataManager.instant.currentUnitsData.Keys)
			{
				// The ?? operator keeps the first Cat found and ignores later ones.
				cat = cat ?? units as Cat;
			}
			if (cat != null)
			{
				UnitsData ud = DataManager.instant.currentUnitsData[this];
				// Damage is computed from the guard's level and skin. The cat is removed only
				// after the foreach has ended, so the enumeration is not disturbed.
				cat.CheckMode_Die(MapModel.Instance.CalcMaxDamage(ud.level, ud.useSkin, "2"));
				DataManager.instant.currentUnitsData.Remove(cat);
			}
		}
		isCheckMode_GardAttack_Move = false;
		isCheckMode_GardAttack = false;
		// Committing next only after arrival keeps currentUnitsData at the old point while the
		// model is still moving.
		DataManager.instant.currentUnitsData[this] = next;
		return true;
	}

	public override void CheckMode_GardGoStart()
	{
		UnitsData next = DataManager.instant.nextUnitsData[this];
		int numAndRank = DataManager.instant.PointExistUnitsNumAndRank(next.x, next.y, DataManager.instant.nextUnitsData, this);
		gardGoOffset = OverlapOffset(numAndRank / 100, numAndRank % 100);
		isGardGo = true;
	}

	public override bool CheckMode_GardGoUpdate()
	{
		if (!isGardGo)
		{
			return true;
		}
		UnitsData next = DataManager.instant.nextUnitsData[this];
		if (!Move(next.x, next.y, gardGoOffset))
		{
			return false;
		}
		transform.eulerAngles = new Vector3(0f, next.direction * 90f, 0f);
		DataManager.instant.currentUnitsData[this] = next;
		isGardGo = false;
		return true;
	}

	/// <summary>
	/// Does nothing in this class.
	/// </summary>
	public virtual void PlayDieEffects()
	{
	}
}
