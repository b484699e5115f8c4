/*
 * GardJ works out one guard unit's moves, reading its state from
 * DataManager.instant.currentUnitsData and returning new UnitsData records. GoRule copies the
 * state unchanged. AttackRule checks the facing direction first, then the direction one step
 * lower, and jumps two cells along the first one where CanAttack succeeds.
 * CheckMode_GardAttackStart uses nextUnitsData to set the overlap offset and attack flags. It
 * spends a frozen turn if one is pending, and otherwise may remove a unit from nextUnitsData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GardJ : Gard
{
	
	/// <summary>
	/// Every field, including onlyId and useSkin, is copied from current data, so the guard stays
	/// exactly as it is.
	/// </summary>
	public override UnitsData GoRule ()
	{
		int gard_x = DataManager.instant.currentUnitsData [this].x;
		int gard_y = DataManager.instant.currentUnitsData [this].y;
		int gard_direction = DataManager.instant.currentUnitsData [this].direction;
		int gard_type = DataManager.instant.currentUnitsData [this].type;
		int gard_level = DataManager.instant.currentUnitsData [this].level;
		int gard_isUpdate = DataManager.instant.currentUnitsData [this].isUpdate;
		int gard_isRest = DataManager.instant.currentUnitsData [this].isRest;
		int gard_useSkin = DataManager.instant.currentUnitsData [this].useSkin;

		int res_x, res_y, res_direction, res_type, res_level, res_isUpdate, res_isRest;
		int res_useSkin = gard_useSkin;
		res_isUpdate = gard_isUpdate;
		res_isRest = gard_isRest;
		res_type = gard_type;
		res_level = gard_level;
		res_x = gard_x;
		res_y = gard_y;
		res_direction = gard_direction;

		UnitsData res = new UnitsData ();
		res.Init (res_x, 
			res_y, 
			res_direction, 
			res_type, 
			res_level, 
			res_isUpdate, 
			res_isRest, 
			DataManager.instant.currentUnitsData [this].onlyId,
			res_useSkin, false
		);
		return res;
	}

	/// <summary>
	/// Direction and all other fields are kept; only x and y can change.
	/// </summary>
	public override UnitsData AttackRule ()
	{
		int gard_x = DataManager.instant.currentUnitsData [this].x;
		int gard_y = DataManager.instant.currentUnitsData [this].y;
		int gard_direction = DataManager.instant.currentUnitsData [this].direction;
		int gard_type = DataManager.instant.currentUnitsData [this].type;
		int gard_level = DataManager.instant.currentUnitsData [this].level;
		int gard_isUpdate = DataManager.instant.currentUnitsData [this].isUpdate;
		int gard_isRest = DataManager.instant.currentUnitsData [this].isRest;
		int gard_useSkin = DataManager.instant.currentUnitsData [this].useSkin;


		int res_x, res_y, res_direction, res_type, res_level, res_isUpdate, res_isRest;
		int res_useSkin = gard_useSkin;
		res_isUpdate = gard_isUpdate;
		res_isRest = gard_isRest;
		res_type = gard_type;
		res_level = gard_level;
		res_direction = gard_direction;

		// This is the fallback direction, one lower than facing and wrapping 0 to 3. For example,
		// facing 0 gives 3, and facing 2 gives 1.
		int temp_direction = (DataManager.instant.currentUnitsData [this].direction - 1 < 0) ? 3 : DataManager.instant.currentUnitsData [this].direction - 1;
		// Facing has priority. Directions map to 0 → y+2, 1 → x+2, 2 → y-2 and 3 → x-2, so facing
		// 1 at (4,5) lands on (6,5).
		if (CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, DataManager.instant.currentUnitsData [this].direction)) {
			switch (gard_direction) {
			case 0:
				res_x = gard_x;
				res_y = gard_y+2;
				break;
			case 1:
				res_x = gard_x+2;
				res_y = gard_y;
				break;
			case 2:
				res_x = gard_x;
				res_y = gard_y-2;
				break;
			case 3:
				res_x = gard_x-2;
				res_y = gard_y;
				break;
			default:
				res_x = gard_x;
				res_y = gard_y;
				break;
			}
		} else if (CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, temp_direction)) {
			switch (temp_direction) {
			case 0:
				res_x = gard_x;
				res_y = gard_y+2;
				break;
			case 1:
				res_x = gard_x+2;
				res_y = gard_y;
				break;
			case 2:
				res_x = gard_x;
				res_y = gard_y-2;
				break;
			case 3:
				res_x = gard_x-2;
				res_y = gard_y;
				break;
			default:
				res_x = gard_x;
				res_y = gard_y;
				break;
			}
		} else {
			// If neither direction can attack, the position is left unchanged.
			res_x = gard_x;
			res_y = gard_y;
		}

		UnitsData res = new UnitsData ();
		res.Init (res_x, 
			res_y, 
			res_direction, 
			res_type, 
			res_level, 
			res_isUpdate, 
			res_isRest, 
			DataManager.instant.currentUnitsData [this].onlyId,
			res_useSkin, false
		);
		return res;
	}

	public override bool CheckMode_GardAttackStart ()
	{
		//获取占用格信息
		int temp_num = DataManager.instant.PointExistUnitsNumAndRank (DataManager.instant.nextUnitsData [this].x, DataManager.instant.nextUnitsData [this].y, DataManager.instant.nextUnitsData, this);
		// The combined value is split into hundreds and remainder, so 203 becomes rank 2 and count
		// 2, 3.
		int temp_rank = temp_num / 100;
		int temp_num2 = temp_num % 100;
		CheckMode_GardAttack_OverlapOffset = OverlapOffset (temp_rank, temp_num2);

		// The flags are set before the frozen check, so a frozen guard still reports move mode
		// with Attack left false.
		isCheckMode_GardAttack = true;
		isCheckMode_GardAttack_Move = true;
		isCheckMode_GardAttack_Attack = false;
		// A frozen turn uses up one frozenTime and returns true without checking any attack.
		if (frozenTime > 0) {
			frozenTime--;
			return true;
		}

		// This tests the same two directions in the same order as AttackRule.
		if (CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, DataManager.instant.currentUnitsData [this].direction) ||
			CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, (DataManager.instant.currentUnitsData [this].direction - 1 < 0) ? 3 : DataManager.instant.currentUnitsData [this].direction - 1)
		) {

			isCheckMode_GardAttack_Attack = true;
			Units temp_A = null;
			foreach (KeyValuePair<Units, UnitsData> item in DataManager.instant.nextUnitsData) {
				// Only the first unit in enumeration order with type strictly between 100 and 200
				// is taken. Types 100 and 200 themselves do not match.
				if (item.Value.type < 200 && item.Value.type > 100) {
					temp_A = item.Key;
					break;
				}
			}

			if (temp_A != null) {
				// The loop breaks before this removal, so nextUnitsData is never changed while it
				// is being enumerated.
				DataManager.instant.nextUnitsData.Remove (temp_A);
			}

			// False means an attack happened this step, and true means it did not.
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Nothing is added to the base die effects.
	/// </summary>
	public override void PlayDieEffects(){
		base.PlayDieEffects ();
	}
}
