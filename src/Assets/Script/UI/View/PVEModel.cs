/*
 * Holds PvE state received from server messages in a lazily created shared instance. PVEInfo
 * stores the info, reward list and star total, then raises the PveBox red point when the next star
 * box is affordable. PVEBegin records the map. PVEPlan sets the cat's max and current life from
 * its level-based HP setting plus any skin HP bonus. PVEWin stores the result and requests fresh
 * info.
 */
using System.Collections.Generic;

public class PVEModel
{
    public int Type = 1; //正式pve
    public int Level;
    public int MapID;
    public int TotalStar;
    public GC_Pve_Info_Msg Info;
    public List<int> RewardList;
    public GC_Pve_Begin_Msg Begin;
    public GC_Pve_Plan_Msg Plan;
    public GC_Pve_Win_Msg win;
    public List<int> steps = new List<int>();
    List<TSelfNumberSetting> _stars;
    private static PVEModel m_instance = null;
    public PVEModel()
    {
    }
    /// <summary>
    /// Created on first access. The constructor is public, so separately constructed instances do
    /// not share this state.
    /// </summary>
    public static PVEModel Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PVEModel();
            }
            return m_instance;
        }
    }


    public List<TSelfNumberSetting> stars
    {
        get
        {
            // The star settings (group 34) are reloaded whenever the cache is null or empty. Init
            // clears the cache, which forces the next read to reload it.
            if (_stars == null || _stars.Count <= 0)
            {
                _stars = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(34);
            }
            return _stars;
        }
    }

    public void Init()
    {
        _stars = new List<TSelfNumberSetting>();
    }

    public void PVEInfo(GC_Pve_Info_Msg _msg)
    {
        Info = _msg;
        RewardList = _msg.rewardList;
        TotalStar = _msg.totalStar;
        CheckPveRedPt();
    }
    void CheckPveRedPt()
    {
        TSelfNumberSetting cur = null;
        TSelfNumberSetting last = null;
        stars.ForEach(x =>
        {
            // The entry whose count is one more than the number of claimed rewards is the next box
            // to open.
            if (Instance.RewardList.Count + 1 == x.count)
            {
                cur = x;
            }
            if (Instance.RewardList.Count == x.count)
            {
                last = x;
            }
        });
        // Example: 2 rewards claimed, the count-3 entry consumes "15", and 16 total stars add the
        // red point. The point is only added here, never removed.
        bool bcur = cur != null && TotalStar >= int.Parse(cur.consume);
        if (bcur)
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.PveBox);
        }
    }


    public void PVERewardList(List<int> rewardList)
    {
        RewardList = rewardList;
    }
    public void PVEBegin(GC_Pve_Begin_Msg _msg)
    {
        Begin = _msg; MapID = _msg.mapId;
    }

    public void PVEPlan(GC_Pve_Plan_Msg _msg)
    {
        Plan = _msg;
        float add = 0;
        string skinName = Singleton<TSkinManager>.Instance.GetItem(DataManager.instant.loadedCat.useSkin).addAttribute;
        if (!string.IsNullOrEmpty(skinName))
        {
            // The first '|'-separated part of the skin attribute, in the form "1_x", gives x as a
            // percent HP bonus. Other prefixes give no bonus.
            string[] array = skinName.Split('|');
            if (!string.IsNullOrEmpty(array[0]) && array[0].Contains("_"))
            {
                if (array[0].Split('_')[0] == "1")
                {
                    add = System.Convert.ToSingle(array[0].Split('_')[1]);
                }
            }
        }
        var cat = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        // Example: HP setting 200 with "1_50" gives 200 × 1.5 = 300. A fractional result such as
        // 151.5 is rounded up to 152.
        DataManager.instant.maxLife = UnityEngine.Mathf.CeilToInt(System.Convert.ToSingle(CityInterface.GetNumberSettingValue(NumsettingType.CatHpAndLevel, cat.Level) * (1 + add / 100F)));
        // Each plan starts the run at full life.
        DataManager.instant.currentLife = DataManager.instant.maxLife;
    }

    public void PVEWin(GC_Pve_Win_Msg _msg)
    {
        // After a win, PvE info is requested again with argument 1.
        win = _msg; Singleton<NetMsgControl>.Instance.RequestPVEInfo(1);
    }


}
