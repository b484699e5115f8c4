/*
 * Holds the opponent and battle state for one attack. OnRetSearchOpponent stores the server's
 * opponent message, sets the cat's max and current life on DataManager and recomputes the star
 * level; most read-only properties read straight from that message. During play, actions buffered
 * in AttackMode.instant.allActionRecord are moved into a step list by SaveArchives or
 * RequestBattleResult, which then send it to the server. The WriteNewSolution overloads fill the
 * Beattack and Atk properties from a defense-record message. Star values are derived from
 * DataManager.currentLife and maxLife, so both must be set before RefreshBattleInfos runs or the
 * star properties are read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class PlayerModel : Singleton<PlayerModel>
{
    public long ReplayId = 0;
    public int ReStart = 0;
    public AttackType Attack_Type { get; set; }
    public bool IsEat { get; set; }
    /// <summary>
    /// When true, settlement caps the star result at 1 in both PVP and PVE, and outside PVP
    /// RefreshBattleInfos counts one extra stone.
    /// </summary>
    public bool LocalCostStone;
    /// <summary>
    /// Last opponent message. Every property backed by it throws a NullReferenceException if read
    /// before OnRetSearchOpponent has run.
    /// </summary>
    public GC_SearchOpponent_Msg _srvMsg;

    public int CostLifePerStep { get { return _srvMsg.hurt; } }
    public string Name { get { return _srvMsg.name; } }
    public long Id { get { return _srvMsg.uid; } }
    public int MapId { get { return _srvMsg.mapid; } }
    public int MapLevel { get; private set; }
    public int Cup { get { return _srvMsg.tmpcup; } }
    public int GrowGold { get { return _srvMsg.tmpgold; } }
    public int EnemySystemGold { get { return _srvMsg.growupgold; } }
    public bool IsEatBlood { get { return _srvMsg.eatBloodBag == 1 ? true : false; } }

    public int AddExtraStoneNums { get { return _srvMsg.attackExtraStone; } }
    public int CostStoneCount { get { return _srvMsg.attackExtraCount; } }

    public long AtttackRecordID { get; private set; }
    public Vector2 LocalBloodBag { get; set; }

    public GC_SearchOpponent_Msg PlayerInfo { get { return _srvMsg; } }

    public void OnRetSearchOpponent(GC_SearchOpponent_Msg msg)
    {
        // Stored first because RefreshBattleInfos, called at the end, reads the extra-stone count
        // through this message.
        _srvMsg = msg;
        InitInfos(msg);
        float sPercent = 0f;
        // Skin bonus: the first cat element's skin has an addAttribute string split on '|'. If its
        // first segment has the form "a_b" with a equal to "1", then b is parsed as a percent
        // bonus to max life, so "1_20|..." gives sPercent 20.
        string Attribute = Singleton<TSkinManager>.Instance.GetItem(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Cat)[0].UseSkin, true).addAttribute;
        if (!string.IsNullOrEmpty(Attribute))
        {
            string[] sAttributes = Attribute.Split('|');
            if (!string.IsNullOrEmpty(sAttributes[0]) && sAttributes[0].Contains('_') && sAttributes[0].Split('_')[0] == "1")
                sPercent = System.Convert.ToSingle(sAttributes[0].Split('_')[1]);
        }
        ElementDataInfo catInfo = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        // Max life is ceil(base value from the CatHpAndLevel setting at the cat's level × (1 +
        // sPercent/100)). For example, base 100 with sPercent 20 gives 120.
        DataManager.instant.maxLife = Mathf.CeilToInt(System.Convert.ToSingle(CityInterface.GetNumberSettingValue(NumsettingType.CatHpAndLevel, catInfo.Level) * (1 + sPercent / 100)));
        // Life starts full by default; in Archives mode the next block replaces it with the saved
        // life from the message.
        DataManager.instant.currentLife = DataManager.instant.maxLife;
        if (Attack_Type == AttackType.Archives)
        {
            DataManager.instant.currentLife = msg.blood;
            _srvMsg.attackExtraStone = msg.attackExtraStone;
        }
        IsEat = msg.eatBloodBag == 1 ? true : false;
        // Runs last because the star level depends on the life values set above.
        RefreshBattleInfos();
    }

    /// <summary>
    /// In PVP, aidkitPos is parsed as "x,y", so "3,5" gives (3,5). A part count other than two, a
    /// non-integer part, or any non-PVP mode gives Vector2.zero.
    /// </summary>
    public Vector2 GetArchivesBloodBagPos()
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            int i, j;
            string[] strS = _srvMsg.aidkitPos.Split(',');
            if (strS.Length == 2 && int.TryParse(strS[0], out i) && int.TryParse(strS[1], out j))
                return new Vector2(i, j);
            return Vector2.zero;
        }
        return Vector2.zero;
    }

    public void SpawnBloodBag()
    {
    }

    public int Stars { get; private set; }
    public void WriteInBattleID(long _id, int stars)
    {
        AtttackRecordID = _id;
        Stars = stars;
    }

    public List<int> BeattackSolution { get; private set; }
    public string BeattackName { get; private set; }
    public long BeattackUID { get; private set; }
    public int BeattackDamage { get; private set; }
    public string BeattackHead { get; private set; } // pic url
    public int BeattackMaxHp { get; private set; }
    public string HpBagPos { get; private set; }
    public bool CostStone { get; private set; }
    public long AtkUID { get; private set; }
    public string AtkName { get; private set; }
    public string AtkPic { get; private set; }
    /// <summary>
    /// Loads a defense record: it copies the attacker and defender identity, the step list and the
    /// blood-bag position. It then recomputes the attacker cat's max life with the same skin-bonus
    /// parsing as OnRetSearchOpponent, using the consume value of setting row GetItem(14, level) as
    /// the base, and writes the result to DataManager.maxLife.
    /// </summary>
    public void WriteNewSolution(GC_GetOtherDefenseRecordSolution_Msg msg)
    {
        BeattackSolution = msg.crackList;
        BeattackName = msg.defendName;
        BeattackDamage = msg.attackMeowStephurt;
        HpBagPos = msg.aidkitPos;
        BeattackUID = msg.defendUid;
        BeattackHead = msg.defendPic;
        // True when at least one extra stone was spent in the recorded attack.
        CostStone = msg.attackExtraStoneTimes > 0;

        AtkUID = msg.attackUid;
        AtkName = msg.attackUname;
        AtkPic = msg.attackPic;

        float sPercent = 0f;
        string Attribute = Singleton<TSkinManager>.Instance.GetItem(msg.attackMeowSkin, true).addAttribute;
        if (!string.IsNullOrEmpty(Attribute))
        {
            string[] sAttributes = Attribute.Split('|');
            if (!string.IsNullOrEmpty(sAttributes[0]) && sAttributes[0].Contains('_') && sAttributes[0].Split('_')[0] == "1")
                sPercent = System.Convert.ToSingle(sAttributes[0].Split('_')[1]);
        }
        BeattackMaxHp = Mathf.CeilToInt(System.Convert.ToSingle(Singleton<TSelfNumberSettingMgr>.Instance.GetItem(14, msg.attackMeowLv).consume) * (1 + sPercent / 100));
        DataManager.instant.maxLife = BeattackMaxHp;
    }
    /// <summary>
    /// Same steps as the overload above, but for the other defense-record message type; a change to
    /// one should be mirrored in the other.
    /// </summary>
    public void WriteNewSolution(GC_GetDefenseRecordSolution_Msg msg)
    {
        BeattackSolution = msg.crackList;
        BeattackName = msg.defendName;
        BeattackDamage = msg.attackMeowStephurt;
        HpBagPos = msg.aidkitPos;
        BeattackUID = msg.defendUid;
        BeattackHead = msg.defendPic;
        CostStone = msg.attackExtraStoneTimes > 0;

        AtkUID = msg.attackUid;
        AtkName = msg.attackUname;
        AtkPic = msg.attackPic;

        float sPercent = 0f;
        string Attribute = Singleton<TSkinManager>.Instance.GetItem(msg.attackMeowSkin, true).addAttribute;
        if (!string.IsNullOrEmpty(Attribute))
        {
            string[] sAttributes = Attribute.Split('|');
            if (!string.IsNullOrEmpty(sAttributes[0]) && sAttributes[0].Contains('_') && sAttributes[0].Split('_')[0] == "1")
                sPercent = System.Convert.ToSingle(sAttributes[0].Split('_')[1]);
        }
        BeattackMaxHp = Mathf.CeilToInt(System.Convert.ToSingle(Singleton<TSelfNumberSettingMgr>.Instance.GetItem(14, msg.attackMeowLv).consume) * (1 + sPercent / 100));
        DataManager.instant.maxLife = BeattackMaxHp;
    }

    /// <summary>
    /// Does nothing in PVE or when the message has no step list. Otherwise it moves pending actions
    /// into the step list and clears the buffer so each action is sent once, then sends life, extra
    /// stones, the eat flag and the full list.
    /// </summary>
    public void SaveArchives(System.Action callback = null, int eat = 0)
    {
        if (AttackMode.attackType == AttackType1.PVE || _srvMsg.crackList == null)
            return;
        _srvMsg.crackList.AddRange(AttackMode.instant.allActionRecord);
        AttackMode.instant.allActionRecord.Clear();
        Singleton<NetMsgControl>.Instance.RequestSaveArchives(Id, DataManager.instant.currentLife, _srvMsg.attackExtraStone, eat, _srvMsg.crackList, callback, false);
    }

    /// <summary>
    /// Adds stones spent on a restart; any positive total makes AttackModeCurStarNum return 1.
    /// </summary>
    public void AgainBeginBattle(int costStone)
    {
        _srvMsg.attackExtraStone += costStone;
    }

    /// <summary>
    /// Settles a won battle. PVP sends the message's step list with the opponent uid; PVE sends
    /// PVEModel's steps with its type and level. Both open the result view and call callback once
    /// when the server replies.
    /// </summary>
    public void RequestBattleResult(System.Action callback = null, System.Action guide = null)
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            if (_srvMsg.crackList == null)
                return;
            _srvMsg.crackList.AddRange(AttackMode.instant.allActionRecord);
            AttackMode.instant.allActionRecord.Clear();
            int star;
            // Spending stones caps the reported star at 1; a current level of 0 stays 0.
            if (CostStoneCount > 0 || LocalCostStone)
                star = Mathf.Min(1, DataManager.instant.currentStarLevel);
            else
                star = DataManager.instant.currentStarLevel;
            // Each step is cast to byte, so only its low 8 bits are sent.
            List<byte> actionRecord = new List<byte>();
            for (int i = 0, imax = _srvMsg.crackList.Count; i < imax; i++)
                actionRecord.Add((byte)_srvMsg.crackList[i]);
            Singleton<NetMsgControl>.Instance.RequestWinBattle(Id, actionRecord, star, () =>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewResultView);
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            });
        }
        else
        {
            int star;
            if (LocalCostStone)
                star = Mathf.Min(1, DataManager.instant.currentStarLevel);
            else
                star = DataManager.instant.currentStarLevel;
            PVEModel.Instance.steps.AddRange(AttackMode.instant.allActionRecord);
            AttackMode.instant.allActionRecord.Clear();
            List<byte> actionRecord = new List<byte>();
            for (int i = 0, imax = PVEModel.Instance.steps.Count; i < imax; i++)
                actionRecord.Add((byte)PVEModel.Instance.steps[i]);
            Singleton<NetMsgControl>.Instance.RequsetPVEWin(PVEModel.Instance.Type, PVEModel.Instance.Level, star, actionRecord, () =>
            {
                // PVE steps are cleared only after the server replies, so they are still there if
                // the request is repeated before then.
                PVEModel.Instance.steps.Clear();
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewResultView);
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            });
        }
        // Runs right after the request is sent, not when the reply arrives.
        if (NewAttackingView.Instance.IsOpen)
            NewAttackingView.Instance.showAddfriendState();
    }

    IEnumerator GuideCallback(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    /// <summary>
    /// Life-ratio star estimate: any extra stone or a ratio under 30% gives 1, 30% up to but not
    /// including 70% gives 2, and anything else gives 3. For example, 55 of 100 life gives 2.
    /// </summary>
    public int AttackModeCurStarNum
    {
        get
        {
            float process = AttackModeCatCurHpProcess;
            if (_srvMsg.attackExtraStone > 0 || process < 0.3f) return 1;
            if (process >= 0.3f && process < 0.7) return 2;
            return 3;
        }
    }
    public float AttackModeCatCurHpProcess
    {
        get
        {
            // Clamped so that life above max reads as 1.
            return Mathf.Clamp01(DataManager.instant.currentLife * 1f / DataManager.instant.maxLife);
        }
    }

    public List<int> AttackModeGetGoldAndCup
    {
        get
        {
            SafeInt initialyR = 0, ratioR = 0;
            SafeInt initialyA = 0, ratioA = 0;

            // DataManager fills the four values by ref for the current star level; the list
            // returns them in the order initialyR, ratioR, initialyA, ratioA.
            DataManager.instant.CountCupWithStarLevel(ref initialyR, ref ratioR, ref initialyA, ref ratioA, DataManager.instant.currentStarLevel);
            List<int> lst = new List<int>();
            lst.Add(initialyR);
            lst.Add(ratioR);
            lst.Add(initialyA);
            lst.Add(ratioA);
            return lst;
        }
    }
    public void EatBloodBag()
    {
        // After this call, IsEatBlood reads true.
        _srvMsg.eatBloodBag = 1;
    }

    private void InitInfos(GC_SearchOpponent_Msg msg)
    {
        TMap map = Singleton<TMapManager>.Instance.GetItem(msg.mapid, true);
        // An unknown map id leaves MapLevel at its previous value.
        if (map != null) MapLevel = map.mapLevel;
    }

    /// <summary>
    /// Recomputes DataManager.currentStarLevel and returns it. In PVP, extra stones come from the
    /// message while the attacking view is open, from the replay's bought-stone count while the
    /// replay view is open, and are 0 otherwise. Outside PVP, LocalCostStone counts as one stone.
    /// </summary>
    public int RefreshBattleInfos()
    {
        int extra;

        if (AttackMode.attackType == AttackType1.PVP)
        {
            if (NewAttackingView.Instance.IsOpen)
                extra = AddExtraStoneNums;
            else if (NewReplayView.Instance.IsOpen)
                extra = ReplayMode.instant.buyLifeStoneCount;
            else
                extra = 0;
        }
        else
        {
            extra = LocalCostStone ? 1 : 0;
        }

        int star = 0;
        float progress = DataManager.instant.currentLife * 1f / DataManager.instant.maxLife;

        // These thresholds differ from AttackModeCurStarNum: under 50% or any extra stone gives 1,
        // 50% up to but not including 75% gives 2, and anything else gives 3. For example, 80 of
        // 100 gives 3. When both life values are 0 the ratio is NaN, no branch matches, and star
        // stays 0.
        if (progress < 0.5 || extra > 0)
        {
            star = 1;
        }
        else if (progress >= 0.5 && progress < 0.75)
        {
            star = 2;
        }
        else if (progress <= 1 || progress > 1)
        {
            star = 3;
        }
        DataManager.instant.currentStarLevel = star;
        return star;
    }

    public void LoadUnitsToDataManager()
    {
        // Needs OnRetSearchOpponent to have run first, since the data comes from the stored
        // message.
        DataManager.instant.matcherLocalData = GetPlayerLoaclData(_srvMsg);
    }

    private LocalData GetPlayerLoaclData(GC_SearchOpponent_Msg msg)
    {
        // Only identity, map, cup and map level come from the message; every other field is zero
        // or empty. The uid is cast to int, so a uid outside int range loses its high bits.
        LocalData lData = new LocalData()
        {
            time = 0,
            token = 0,
            umapId = msg.mapid,
            uname = msg.name,
            id = (int)msg.uid,
            phoneNum = string.Empty,

            gold = 0,
            stone = 0,
            diamond = 0,
            cup = msg.tmpcup,
            lastGetGoldTime = 0,
            lastGetStoneTime = 0,
            upgradeTime = 0,
            upgradeNeedTime = 0,

            clientUpgradeTime = 0,
            ulevel = MapLevel,

            LocalEnabledEditNum = 0,
            enabledEditNum = 0,
            units = string.Empty,
            units2 = string.Empty,
            units3 = string.Empty,
        };
        return lData;
    }
}
