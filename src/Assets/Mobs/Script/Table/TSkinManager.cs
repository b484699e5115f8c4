/*
 * Skin table manager that filters TSkin rows by action type and default buy type, and picks a
 * default skin by level; TSelfSkinMgr aliases the class.
 */
global using TSelfSkinMgr = TSkinManager;
using System.Collections.Generic;

public class TSkinManager : TableManager<TSkin, TSkinManager>
{
	public override string TableName ()
	{
		return "TSkin";
	}

	public List<TSkin> getAllSkinByType (int actionType)
	{
		// GetAllItem's result is copied into a new list before filtering, so callers get their own
		// list.
		return new List<TSkin>(GetAllItem()).FindAll(t => t.actionType == actionType);
	}

	/// <summary>
	/// 各元素(猫、建筑、守卫)的默认皮肤
	/// </summary>
	public List<TSkin> getAllGuradDefaultSkin ()
	{
		return new List<TSkin>(GetAllItem()).FindAll(t => t.buyType == GameConst.SKIN.BUYTYPE.Default);
	}

	/// <summary>
	/// 按等级取默认皮肤 (常量115的等级段)
	/// </summary>
	public TSkin getDefaultSkin (int actionType, int level = 1)
	{
		List<TSkin> list = getAllSkinByType(actionType).FindAll(t => t.buyType == GameConst.SKIN.BUYTYPE.Default);
		string[] levels = Singleton<TCommonConstantHorizManager>.Instance.GetItem(115).value.Split('|');
		int stage = 0;
		// Thresholds from constant 115 are read from index 1 on, e.g. with 1|10|20 and three
		// default skins, level 15 passes 10 but not 20 and gets the second skin.
		while (stage < list.Count - 1 && stage + 1 < levels.Length && level >= int.Parse(levels[stage + 1]))
		{
			stage++;
		}
		// Returns null when the type has no default skin.
		return list.Count > 0 ? list[stage] : null;
	}

	public TSkin getGuideDefaultSkin (int actionType)
	{
		return getDefaultSkin(actionType);
	}

	public TSkin getJiGuanDefaultSkin (int actionType)
	{
		return getDefaultSkin(actionType);
	}
}
