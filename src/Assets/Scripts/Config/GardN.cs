/*
 * Guard that steps onto its target instead of firing. AttackRule plans a two-unit step in the
 * facing direction, or in the opposite direction if only that side is attackable, and keeps the
 * facing unchanged. CheckMode_GardAttackStart makes the same two checks from the current position,
 * sets the mode flags, counts down frozenTime, and on an attack removes the first unit with type
 * 101–199 from nextUnitsData.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardN : Gard {

	public override UnitsData GoRule(){
		int posx = DataManager.instant.currentUnitsData[this].x;
		int posy = DataManager.instant.currentUnitsData[this].y;
		int dir = DataManager.instant.currentUnitsData[this].direction;
		int type = DataManager.instant.currentUnitsData[this].type;

		int level = DataManager.instant.currentUnitsData[this].level;
		int isUpdate = DataManager.instant.currentUnitsData[this].isUpdate;
		int isRest = DataManager.instant.currentUnitsData[this].isRest;
        int useSkin = DataManager.instant.currentUnitsData[this].useSkin;

        UnitsData unitsData = new UnitsData ();
		unitsData.Init (posx,posy,dir,type,level,isUpdate,isRest, DataManager.instant.currentUnitsData[this].onlyId,useSkin,false);

		return unitsData;
	}

	public override UnitsData AttackRule()
	{
		int posx = DataManager.instant.currentUnitsData[this].x;
		int posy = DataManager.instant.currentUnitsData[this].y;
		int dir = DataManager.instant.currentUnitsData[this].direction;
		int type = DataManager.instant.currentUnitsData[this].type;

		int level = DataManager.instant.currentUnitsData[this].level;
		int isUpdate = DataManager.instant.currentUnitsData[this].isUpdate;
		int isRest = DataManager.instant.currentUnitsData[this].isRest;

        int useSkin = DataManager.instant.currentUnitsData[this].useSkin;

        // A frozen guard plans no step and returns its current record.
        if (frozenTime > 0)
        {
            UnitsData unitsData1 = new UnitsData();
            unitsData1.Init(posx, posy, dir, type, level, isUpdate, isRest, DataManager.instant.currentUnitsData[this].onlyId, useSkin, false);

            return unitsData1;
        }

        int gardDir = DataManager.instant.currentUnitsData [this].direction;


		// Opposite direction modulo 4: 0→2, 1→3, 2→0, 3→1.
		int gardShieldFunDir = gardDir + 2 > 3 ? gardDir + 2 - 4 : gardDir + 2;


		// The facing direction is checked first, so it wins when both sides qualify. The new
		// record keeps dir, so a guard stepping backwards still faces forward.
		if (CanAttack(DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, gardDir)) {

			switch (dir) {

			case 0:
				posx = posx;
				posy = posy + 2;
				break;

			case 1:
				posx = posx + 2;
				posy = posy;
				break;

			case 2:
				posx = posx;
				posy = posy - 2;
				break;

			case 3:
				posx = posx - 2;
				posy = posy;
				break;

			default:
				posx = posx;
				posy = posy;
				break;
			}

		} else if (CanAttack(DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, gardShieldFunDir)) {

			// Example: a guard at (4,4) facing 1 whose only attackable side is 3 moves to (2,4).
			switch (gardShieldFunDir) {

			case 0:
				posx = posx;
				posy = posy + 2;
				break;

			case 1:
				posx = posx + 2;
				posy = posy;
				break;

			case 2:
				posx = posx;
				posy = posy - 2;
				break;

			case 3:
				posx = posx - 2;
				posy = posy;
				break;

			default:
				posx = posx;
				posy = posy;
				break;
			}

		} else {

			posx = posx;
			posy = posy;

		}



		UnitsData unitsData = new UnitsData ();
		unitsData.Init (posx,posy,dir,type,level,isUpdate,isRest, DataManager.instant.currentUnitsData[this].onlyId,useSkin,false);

		return unitsData;
	}


	public override bool CheckMode_GardAttackStart()
	{

		int pointValueInt = DataManager.instant.PointExistUnitsNumAndRank (DataManager.instant.nextUnitsData [this].x, DataManager.instant.nextUnitsData [this].y, DataManager.instant.nextUnitsData, this);

		// The combined value is split by hundreds. For example, 203 gives mul 2 and xuhao 3, and
		// both are passed to OverlapOffset.
		int mul = pointValueInt / 100;

		int xuhao = pointValueInt % 100;

		CheckMode_GardAttack_OverlapOffset = OverlapOffset(mul,xuhao);





        isCheckMode_GardAttack = true;
        isCheckMode_GardAttack_Move = true;

        isCheckMode_GardAttack_Attack = false;

        int gardDir = DataManager.instant.currentUnitsData [this].direction;


		int gardShieldFunDir = gardDir + 2 > 3 ? gardDir + 2 - 4 : gardDir + 2;

        // A frozen guard uses up one turn of frozenTime and returns true with no attack flag set.
        if (frozenTime > 0)
        {
            frozenTime --;
            return true;
        }


        // Both directions are checked from currentUnitsData, matching AttackRule, so the planned
        // step and the attack flag agree.
        if (CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, gardDir)
			|| CanAttack (DataManager.instant.currentUnitsData [this].x, DataManager.instant.currentUnitsData [this].y, gardShieldFunDir)
		) 
		{

			isCheckMode_GardAttack_Move = true;

			isCheckMode_GardAttack_Attack = true;

			Units c = null;
			// The first unit in nextUnitsData typed between 101 and 199 is removed, and the method
			// returns false. When neither side is attackable it returns true.
			foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.nextUnitsData)
			{
				if (each.Value.type > 100 && each.Value.type < 200)
				{
					c = each.Key;
					break;
				}
			}

			if (c != null) {
				DataManager.instant.nextUnitsData.Remove (c);
			}




			return false;
		} 
		else 
		{
			return true;
		}
		        

	}

	public override void PlayDieEffects ()
	{
		base.PlayDieEffects ();
	}
}
