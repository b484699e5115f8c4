using System.Collections.Generic;
using UnityEngine;

// The player's cat: each order moves it one point along the rail; standing on the box wins.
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

    // Where the first order takes the cat (it stays when the rail does not go that way).
    public UnitsData GoRule()
    {
        UnitsData cur = DataManager.instant.currentUnitsData[this];
        List<PlayerOrder> orders = ModeManager.instant.currentMode.orders;
        int d = orders.Count > 0 ? (int)orders[0] : -1;
        if (d >= 0 && d < 4 && CanMoveFowrd(cur.x, cur.y, d, false, 1))
        {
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
            mode.orders.RemoveAt(0);
            DataManager.instant.AddOneStep();
        }
        catGoData = DataManager.instant.nextUnitsData[this];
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

    // The aid kit on the cat's point is eaten: the cat gets back its whole life; a battle's own kit stays eaten.
    private void EatAid(Units aid)
    {
        GotAid = true;
        if (ModeManager.instant.currentMode is AttackMode)
        {
            Singleton<PlayerModel>.Instance.IsEat = true;
        }
        DataManager.instant.currentUnitsData.Remove(aid);
        Destroy(aid.gameObject);
        Notification.Push(NotificationType.Sounds, 3, GlobalDefine.kSound_GotAid);
        DataManager.instant.currentLife = DataManager.instant.maxLife;
        DataManager.instant.ReduceLife(0);
    }

    // After its move the battle turn goes on to the items, or ends won on the box.
    private void SetCatGoFinish(bool onBox)
    {
        ModeBase mode = ModeManager.instant.currentMode;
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

    // Struck by a guard: loses the damage from the battle's life and leaves the map.
    public void CheckMode_Die(int damage)
    {
        DataManager.instant.ReduceLife(damage);
        gameObject.SetActive(false);
    }

    // Restarting costs the life the strongest guard would take.
    public void AttackMode_OnRestartBtnDie()
    {
        DataManager.instant.ReduceLife(MapModel.Instance.GetRestartAndContinue());
    }
}
