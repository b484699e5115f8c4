/*
 * Number-setting table manager that searches rows by type and count.
 */
global using TSelfNumberSetting = TCommonNumberSetting;
global using TSelfNumberSettingMgr = TCommonNumberSettingManager;
using System.Collections.Generic;

public class TCommonNumberSettingManager : TableManager<TCommonNumberSetting, TCommonNumberSettingManager>
{
	public override string TableName ()
	{
		return "TCommonNumberSetting";
	}

	public TCommonNumberSetting GetItem (int type, int count)
	{
		// Array.Find returns the first matching row, or null when no row matches.
		return System.Array.Find(GetAllItem(), t => t.type == type && t.count == count);
	}

	public List<TCommonNumberSetting> GetAllItemList (int type)
	{
		// Returns a new list, which is empty when no row has that type.
		return new List<TCommonNumberSetting>(GetAllItem()).FindAll(t => t.type == type);
	}
}
