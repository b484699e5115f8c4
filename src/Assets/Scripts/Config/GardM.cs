/*
 * Guard that stays in place and fires one tile ahead or to either side. CanAttack builds a local
 * list of target tiles and raises fire when the first unit with type 101–199 stands on one of
 * them. CheckMode_GardAttackUpdate starts the fire animation once, then waits until Kill sets done
 * before it damages that unit and removes it from currentUnitsData. GoRule and AttackRule return
 * copies of the current record, so the position never changes through them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardM : Gard{

	/// <summary>
	/// Set by CanAttack on a hit. Cleared by AttackRule, Kill and the update after the animator
	/// flag is set.
	/// </summary>
	public bool fire;
	public bool done;

	/// <summary>
	/// Returns an unchanged copy of the current record, so this guard never walks.
	/// </summary>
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
		



	public override UnitsData AttackRule ()
	{
		int posx = DataManager.instant.currentUnitsData[this].x;
		int posy = DataManager.instant.currentUnitsData[this].y;
		int dir = DataManager.instant.currentUnitsData[this].direction;
		int type = DataManager.instant.currentUnitsData[this].type;

		int level = DataManager.instant.currentUnitsData[this].level;
		int isUpdate = DataManager.instant.currentUnitsData[this].isUpdate;
		int isRest = DataManager.instant.currentUnitsData[this].isRest;

		int useSkin = DataManager.instant.currentUnitsData[this].useSkin;

        // Cleared before evaluation so a hit from an earlier turn cannot fire again.
        fire = false;

        if (frozenTime > 0)
        {
            UnitsData unitsData1 = new UnitsData();
            unitsData1.Init(posx, posy, dir, type, level, isUpdate, isRest, DataManager.instant.currentUnitsData[this].onlyId, useSkin, false);

            return unitsData1;
        }

		UnitsData unitsData = new UnitsData ();
		unitsData.Init (posx,posy,dir,type,level,isUpdate,isRest, DataManager.instant.currentUnitsData[this].onlyId,useSkin,false);

		return unitsData;
	}

    public override bool CanAttack(int x, int y, int d)
    {
        int posx = DataManager.instant.currentUnitsData[this].x;
        int posy = DataManager.instant.currentUnitsData[this].y;

        Cat cat = null;

        // The first unit typed between 101 and 199 counts as the cat. The same search runs again
        // below to read its coordinates.
        foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.currentUnitsData)
        {
            if (each.Value.type > 100 && each.Value.type < 200)
            {
                cat = ((Cat)each.Key);
                break;
            }
        }

        // A cat that is invisible or hidden can never be hit.
        if (cat.isInvisible == true)
        {
            return false;
        }

        if (cat.afterIsHide == true)
        {
            return false;
        }


        int toatkPosx = 0;
        int toatkPosy = 0;

        foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.currentUnitsData)
        {
            if (each.Value.type > 100 && each.Value.type < 200)
            {
                toatkPosx = each.Value.x;
                toatkPosy = each.Value.y;
                break;
            }
        }

        // Rebuilt on every call, unlike the dangerPoint field that GardL keeps between calls.
        List<PosXY> dp = new List<PosXY>();

        // Both neighbours wrap around four directions. For d = 0 they are 1 and 3, and for d = 3
        // they are 0 and 2.
        int fowrd2 = d == 3 ? 0 : d + 1;

        int back1 = d == 0 ? 3 : d - 1;



        // Each direction adds one tile two units from this guard's position, and only if
        // CanMoveFowrd from x, y allows that step. Direction 0 is +y, 1 is +x, 2 is -y and 3 is
        // -x.
        if (CanMoveFowrd(x, y, d, false, 1) == true)
        {
            switch (d)
            {
                case 0:
                    dp.Add(new PosXY(posx, posy + 2));
                    break;

                case 1:
                    dp.Add(new PosXY(posx + 2, posy));
                    break;

                case 2:
                    dp.Add(new PosXY(posx, posy - 2));
                    break;

                case 3:
                    dp.Add(new PosXY(posx - 2, posy));
                    break;

            }
        }


        // Example: a guard at (4,4) facing 0 may add (4,6) ahead, then (6,4) here and (2,4) for
        // back1.
        if (CanMoveFowrd(x, y, fowrd2, false, 1) == true)
        {
            switch (fowrd2)
            {
                case 0:
                    dp.Add(new PosXY(posx, posy + 2));
                    break;

                case 1:
                    dp.Add(new PosXY(posx + 2, posy));
                    break;

                case 2:
                    dp.Add(new PosXY(posx, posy - 2));
                    break;

                case 3:
                    dp.Add(new PosXY(posx - 2, posy));
                    break;

            }
        }


        if (CanMoveFowrd(x, y, back1, false, 1) == true)
        {
            switch (back1)
            {
                case 0:
                    dp.Add(new PosXY(posx, posy + 2));
                    break;

                case 1:
                    dp.Add(new PosXY(posx + 2, posy));
                    break;

                case 2:
                    dp.Add(new PosXY(posx, posy - 2));
                    break;

                case 3:
                    dp.Add(new PosXY(posx - 2, posy));
                    break;

            }
        }

        // The first matching tile raises fire and returns true. If no tile was added, the result
        // is false.
        for (int i = 0; i < dp.Count; i++)
        {
            if (toatkPosx == dp[i].x && toatkPosy == dp[i].y)
            {
                fire = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false while the step must repeat. Each finishing path clears the flags and copies
    /// nextUnitsData into currentUnitsData.
    /// </summary>
    public override bool CheckMode_GardAttackUpdate ()
	{
		if (isCheckMode_GardAttack)
		{

			if (isCheckMode_GardAttack_Move) {
				// Until Move reports arrival at the offset position, control falls through to
				// return false.
				if (Move (DataManager.instant.nextUnitsData[this].x, DataManager.instant.nextUnitsData[this].y, CheckMode_GardAttack_OverlapOffset)) {

					if (isCheckMode_GardAttack_Attack)
					{
						if(fire == true)
						{
							MainModelAnimator.SetBool("fire",true);
							fire = false;
						}

						// With an attack pending and done still false, this keeps returning false
						// after the animation has started.
						if (done == true)
						{
	                        if (isCheckMode_GardAttack_Attack == true)
	                        {

	                            Cat cat = null;
	                            //找
	                            //算伤害
	                            foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.currentUnitsData)
	                            {
	                                if (each.Value.type > 100 && each.Value.type < 200)
	                                {
	                                    cat = ((Cat)each.Key);
	                                    break;
	                                }
	                            }

	                            if (cat !=null)
	                            {
	                                //算伤害

	                                UnitsData ud = DataManager.instant.currentUnitsData[this];
	                                // Damage comes from CalcMaxDamage with this guard's level,
	                                // skin and the key "2". The cat is then removed from
	                                // currentUnitsData after the search loop has broken out.
	                                int damage = MapModel.Instance.CalcMaxDamage(ud.level, ud.useSkin, "2");

	                                //判断伤害
	                                cat.CheckMode_Die(damage);
	                                DataManager.instant.currentUnitsData.Remove(cat);
	                            }
	                        }

	                        isCheckMode_GardAttack_Move = false;
							isCheckMode_GardAttack = false;
							DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
							return true;
						}
					} else {
						isCheckMode_GardAttack_Move = false;
						isCheckMode_GardAttack = false;
						DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
						return true;
					}
				}


				return false;
			} else {
				// No movement planned, so the next state is committed at once.
				isCheckMode_GardAttack = false;
				DataManager.instant.currentUnitsData[this] = DataManager.instant.nextUnitsData[this];
				return true;
			}

		} 
		else 
		{
			return true;
		}

	}
		

	/// <summary>
	/// Lets the next update apply damage and finish, and clears fire so the animation is not raised
	/// again.
	/// </summary>
	public void Kill(){
		done = true;
        fire = false;
	}

	public override void PlayDieEffects ()
	{
		base.PlayDieEffects ();
	}
}
