/*
 * Guard that stays in place and fires along its facing, up to two tiles away. IsCatFowrdTwo fills
 * dangerPoint, and CanAttack tests the first unit with type 101–199 against it and raises fire.
 * CheckMode_GardAttackUpdate then starts the fire animation and waits for done, set by Kill,
 * before it applies damage and removes that unit. GoRule and AttackRule return copies of the
 * current record, so the guard never moves through them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GardL : Gard{

	public bool done;

	/// <summary>
	/// Raised by CanAttack on a hit. Cleared by AttackRule, Kill and the update, so the animator
	/// flag is set once per shot.
	/// </summary>
	public bool fire;
	/// <summary>
	/// Rebuilt by IsCatFowrdTwo and only read by CanAttack; when it is empty, no attack is
	/// possible.
	/// </summary>
	public List<PosXY> dangerPoint = new List<PosXY>();

	/// <summary>
	/// Copies every field of the current record and passes false as the last Init argument, so the
	/// planned position equals the present one.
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
        // Reset each turn so that a hit from an earlier evaluation cannot trigger the animation
        // again.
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

        // The first unit whose type lies strictly between 100 and 200 is taken as the cat; one is
        // expected to be present.
        foreach (KeyValuePair<Units, UnitsData> each in DataManager.instant.currentUnitsData)
        {
            if (each.Value.type > 100 && each.Value.type < 200)
            {
                cat = ((Cat)each.Key);
                break;
            }
        }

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

        // Example: a guard at (4,6) facing 1 holds (6,6) and (8,6), so a cat at (8,6) sets fire
        // and returns true.
        for (int i = 0; i < dangerPoint.Count; i++)
        {
            if (toatkPosx == dangerPoint[i].x && toatkPosy == dangerPoint[i].y)
            {
                fire = true;
                return true;
            }
        }
        return false;
    }


    public void IsCatFowrdTwo(int x,int y,int d)
    {
        dangerPoint.Clear();
        int posx = DataManager.instant.currentUnitsData[this].x;
        int posy = DataManager.instant.currentUnitsData[this].y;

        

        // The first step is checked from the passed x and y, but the stored points are offsets of
        // two units from this guard's own position.
        if (CanMoveFowrd(x, y, d, false, 1) == true)
        {
            switch (d)
            {
                case 0:
                    // Direction 0 is +y, 1 is +x, 2 is -y and 3 is -x. The far tile is added only
                    // if the step past the near one is open, and other directions add nothing.
                    dangerPoint.Add(new PosXY(posx, posy + 2));
                    
                    if (CanMoveFowrd(posx, posy + 2, d, false, 1) == true)
                    {
                        dangerPoint.Add(new PosXY(posx, posy + 4));
                    }
                    break;

                case 1:
                    dangerPoint.Add(new PosXY(posx + 2, posy ));
                    if (CanMoveFowrd(posx + 2, posy , d, false, 1) == true)
                    {
                        dangerPoint.Add(new PosXY(posx + 4, posy));
                    }
                    break;

                case 2:
                    dangerPoint.Add(new PosXY(posx, posy - 2));
                    if (CanMoveFowrd(posx, posy - 2, d, false, 1) == true)
                    {
                        dangerPoint.Add(new PosXY(posx, posy - 4));
                    }
                    break;

                case 3:
                    dangerPoint.Add(new PosXY(posx - 2, posy ));
                    if (CanMoveFowrd(posx - 2, posy , d, false, 1) == true)
                    {
                        dangerPoint.Add(new PosXY(posx - 4, posy));
                    }
                    break;

            }
        }
    }


	/// <summary>
	/// Returns false while the step must run again. Each finishing path clears the mode flags and
	/// copies nextUnitsData into currentUnitsData.
	/// </summary>
	public override bool CheckMode_GardAttackUpdate ()
	{
		if (isCheckMode_GardAttack)
		{


			if (isCheckMode_GardAttack_Move) {
				// While Move reports the target not yet reached, control falls through to return
				// false.
				if (Move (DataManager.instant.nextUnitsData[this].x, DataManager.instant.nextUnitsData[this].y, CheckMode_GardAttack_OverlapOffset)) {
                    if (isCheckMode_GardAttack_Attack)
                    {
                        if (fire == true)
                        {
                            MainModelAnimator.SetBool("fire", true);
                            fire = false;
                        }

                        // With done still false the attack path returns false, which holds the
                        // step open after the animation has started.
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
                                //判断伤害

                                if (cat != null)
                                {
                                    UnitsData ud = DataManager.instant.currentUnitsData[this];
                                    // Damage comes from this guard's level and skin with the key
                                    // "2". The cat receives it and is removed after the search
                                    // loop has exited.
                                    int damage = MapModel.Instance.CalcMaxDamage(ud.level, ud.useSkin, "2");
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
	/// Lets the next update apply damage and finish, and clears fire so the animation is not
	/// restarted.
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
