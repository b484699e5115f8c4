/*
 * Finds element rows by actionType and reads upgrade gold and time from ConfigDataGameValue. The
 * key is derived from the element's actionType and a level.
 */
global using TSelfElementMgr = TElementManager;

public class TElementManager : TableManager<TElement, TElementManager>
{
	public override string TableName ()
	{
		return "TElement";
	}

	/// <summary>
	/// 按actionType取元素(猫、建筑同样可取), isSpecial 取高级守卫 (heightGuard 2)
	/// </summary>
	public TElement GetGuardByActionType (int actionType, bool isSpecial = false)
	{
		// Takes the first match only; heightGuard 2 matches only when isSpecial is true.
		return System.Array.Find(GetAllItem(), e => e.actionType == actionType && (e.heightGuard == 2) == isSpecial);
	}

	public int GetGuardID (int actionType)
	{
		return GetGuardByActionType(actionType).ID;
	}

	public int GetUpgradeGoldCost (int id, int level)
	{
		return GetGameValue(id, level).ugradeCostGold;
	}

	public int GetUpgradeTimeCost (int id, int level)
	{
		return GetGameValue(id, level).ugradeCostTime;
	}

	//猫 10000+等级, 守卫 20000+等级, 其余 actionType*100+等级
	private ConfigDataGameValue GetGameValue (int id, int level)
	{
		int type = GetItem(id).actionType;
		// actionType 150 at level 3 gives key 10003; 250 gives 20003; 350 gives 35003.
		return ConfigDataGameValue.id_gameValueDic[type < 300 ? type / 100 * 10000 + level : type * 100 + level];
	}
}
