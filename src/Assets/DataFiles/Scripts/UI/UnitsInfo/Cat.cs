/*
 * Moves the cat one point per turn along the rails according to the queued player orders, then
 * settles what it lands on. GoRule previews the target from the first order without consuming it.
 * CheckMode_CatGoStart consumes that order, records it and reads the target from
 * DataManager.nextUnitsData, and the mode polls CheckMode_CatGoUpdate each frame until the cat
 * arrives. On arrival the cat's entry in currentUnitsData is replaced and an ItemF entity on the
 * same point is eaten. The active mode's CatGoFinishTargetState then becomes success when a Box
 * shares the point, or fastItem otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猫:每次指令沿轨道走一格,站上宝箱即胜利
/// </summary>
public class Cat : Units
{
	public bool GotTimer;
	public bool GotAid;
	public bool afterIsHide;
	public bool isGun;
	public bool isGettingItemD;
	public bool isInCSK;
	public bool isInvisible;

	private bool isCatGo;
	private UnitsData catGoData;
	private Vector3 catGoOffset;

	//第一个指令的目标点(轨道不通时不动)
	public UnitsData GoRule()
	{
		UnitsData cur = DataManager.instant.currentUnitsData[this];
		List<PlayerOrder> orders = ModeManager.instant.currentMode.orders;
		// Only the head of the queue is read. An empty queue gives -1, which, like any value
		// outside 0-3, leaves the cat in place with its current direction.
		int d = orders.Count > 0 ? (int)orders[0] : -1;
		if (d >= 0 && d < 4 && CanMoveFowrd(cur.x, cur.y, d, false, 1))
		{
			// A move spans two coordinates, e.g. from (2,4) with order 1 the target is (4,4).
			return NextData(cur.x + DirX[d] * 2, cur.y + DirY[d] * 2, d);
		}
		return NextData(cur.x, cur.y, cur.direction);
	}

	public override void CheckMode_CatGoStart()
	{
		ModeBase mode = ModeManager.instant.currentMode;
		GotAid = false;
		if (mode.orders.Count > 0)
		{
			mode.allActionRecord.Add((int)mode.orders[0]);
			mode.thisTurnActionRecord.Add((int)mode.orders[0]);
			// Removing the order here makes the next GoRule and Start calls see the following
			// order.
			mode.orders.RemoveAt(0);
			DataManager.instant.AddOneStep();
		}
		catGoData = DataManager.instant.nextUnitsData[this];
		// The result packs count and rank as count*100+rank, e.g. 302 decodes to num 3 and rank 2
		// for OverlapOffset.
		int numAndRank = DataManager.instant.PointExistUnitsNumAndRank(catGoData.x, catGoData.y, DataManager.instant.nextUnitsData, this);
		catGoOffset = OverlapOffset(numAndRank / 100, numAndRank % 100);
		isCatGo = true;
	}

	public override bool CheckMode_CatGoUpdate()
	{
		if (!isCatGo)
		{
			return true;
		}
		if (!Move(catGoData.x, catGoData.y, catGoOffset))
		{
			return false;
		}
		isCatGo = false;
		// Direction d turns the model to d*90 degrees about the vertical axis.
		transform.eulerAngles = new Vector3(0f, catGoData.direction * 90f, 0f);
		DataManager.instant.currentUnitsData[this] = catGoData;
		bool onBox = false;
		Units aid = null;
		foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
		{
			bool here = pair.Value.x == catGoData.x && pair.Value.y == catGoData.y;
			onBox |= here && pair.Value.type == (int)EntityType.Box;
			if (here && pair.Value.type == (int)EntityType.ItemF)
			{
				aid = pair.Key;
			}
		}
		if (aid != null)
		{
			EatAid(aid);
		}
		SetCatGoFinish(onBox);
		return true;
	}

	//吃掉所在点的医药包,回满血
	private void EatAid(Units aid)
	{
		GotAid = true;
		if (ModeManager.instant.currentMode is AttackMode)
		{
			Singleton<PlayerModel>.Instance.IsEat = true;
		}
		DataManager.instant.currentUnitsData.Remove(aid);
		Destroy(aid.gameObject);
		Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, GlobalDefine.kSound_GotAid);
		DataManager.instant.currentLife = DataManager.instant.maxLife;
		DataManager.instant.ReduceLife(0);
	}

	private void SetCatGoFinish(bool onBox)
	{
		ModeBase mode = ModeManager.instant.currentMode;
		// Only a Box on the landing point counts as success. Every other landing, including one
		// that ate a kit, reports fastItem.
		ReplayModeState state = onBox ? ReplayModeState.success : ReplayModeState.fastItem;
		if (mode is AttackMode)
		{
			AttackMode.instant.CatGoFinishTargetState = state;
		}
		else if (mode is CheckMode)
		{
			CheckMode.instant.CatGoFinishTargetState = state;
		}
		else if (mode is ReplayMode)
		{
			ReplayMode.instant.CatGoFinishTargetState = state;
		}
		else if (mode is SolutionMode)
		{
			SolutionMode.instant.CatGoFinishTargetState = onBox ? SolutionModeState.success : SolutionModeState.fastItem;
		}
		else if (mode is GuideAttackMode)
		{
			GuideAttackMode.instant.CatGoFinishTargetState = onBox ? GuideAttackModeState.success : GuideAttackModeState.fastItem;
		}
		else if (mode is GuideReplayMode)
		{
			GuideReplayMode.instant.CatGoFinishTargetState = onBox ? GuideReplayModeState.success : GuideReplayModeState.fastItem;
		}
	}

	//被守卫击中:扣血并离开地图
	public void CheckMode_Die(int damage)
	{
		DataManager.instant.ReduceLife(damage);
		gameObject.SetActive(false);
	}

	//重新开始消耗最强守卫的伤害
	public void AttackMode_OnRestartBtnDie()
	{
		DataManager.instant.ReduceLife(MapModel.Instance.GetRestartAndContinue());
	}
}
