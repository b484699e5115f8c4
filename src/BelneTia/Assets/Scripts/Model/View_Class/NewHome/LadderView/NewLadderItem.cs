/*
 * Fills one ladder-tier card from a TLadder record. Refresh sets the name, the tier text, the cup
 * and need values and the max-guard count, each looked up in TSelfNumberSettingMgr by a fixed key
 * plus the ladder level. It greys the map until the user's MapLevel reaches the tier, then parses
 * the box reward ranges. Finally it feeds the comma-separated guard list to a nested grid of
 * NewLadderGuardItem cells. setObj must run before Refresh, because Refresh writes to the
 * components it finds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewLadderItem : AItemBase 
{
    UILabel Label_name;
    UILabel Label_Des;
    UILabel Label_cup;
    UISprite sprite_BoxLV;
    UILabel label_coin;
    UILabel label_stone;
    UILabel label_diamond;
    UILabel Label_need;
    UILabel Label_maxguard;
    BoxCollider collider;

    UILabel lb_top;
    UILabel lb_down;
    UILabel lb_tips;
    UISprite sprite_map;

    UIGridGroup<NewLadderGuardItem> guardGroup;

    public TLadder tLadder;

    public NewLadderItem()
        : base()
    { 
    
    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        Label_Des = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_cup = UIUtility.GetComponent<UILabel>(Trans, "Label_cup");
        sprite_BoxLV = UIUtility.GetComponent<UISprite>(Trans, "sprite_BoxLV");
        label_coin = UIUtility.GetComponent<UILabel>(Trans, "label_coin");
        label_stone = UIUtility.GetComponent<UILabel>(Trans, "label_stone");
        label_diamond = UIUtility.GetComponent<UILabel>(Trans, "label_diamond");
        Label_need = UIUtility.GetComponent<UILabel>(Trans, "Label_need");
        Label_maxguard = UIUtility.GetComponent<UILabel>(Trans, "Label_maxguard");
        lb_top = UIUtility.GetComponent<UILabel>(Trans, "Label_top");
        lb_down = UIUtility.GetComponent<UILabel>(Trans, "Label_down");
        lb_tips = UIUtility.GetComponent<UILabel>(Trans, "Label_tips");
        sprite_map = UIUtility.GetComponent<UISprite>(Trans, "sprite_map");


        collider = Trans.GetComponent<BoxCollider>();

        guardGroup = new UIGridGroup<NewLadderGuardItem>();
        guardGroup.setObj(UIUtility.Control("grid", m_gameobj));
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        guardGroup.AddEventListener();
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        guardGroup.RemoveEventListener();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // The data must be a TLadder; anything else yields null, and the next line throws
        // NullReferenceException.
        tLadder = data as TLadder;
        UIUtility.Safe_NGUI(ref Label_name, StrUtil.GetText(tLadder.name));
        string des = StrUtil.GetText("{0}阶竞技场",tLadder.Level);
        UIUtility.Safe_NGUI(ref Label_Des, des);
        var currArenaList = 20;
        // Keys 20, 21 and 31 below each select a setting table, and tLadder.Level picks the row.
        // Only the consume text of each row is shown.
        var nextArena = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(currArenaList,tLadder.Level);
        UIUtility.Safe_NGUI(ref Label_cup, nextArena.consume +"+");

        int need = 21;//当前等级奖杯数
        TSelfNumberSetting SelfNumberItem = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(need, tLadder.Level);
        UIUtility.Safe_NGUI(ref Label_need, SelfNumberItem.consume);

        UIUtility.Safe_NGUI(ref sprite_map, tLadder.map);

        // Full colour once MapLevel is at or above this tier's level, otherwise grey. For example,
        // MapLevel 2 greys a level-3 card and shows a level-2 card normally.
        sprite_map.color = Singleton<UserModel>.Instance.MapLevel >= tLadder.Level ? NGUIMath.HexToColor(0xffffffff) : NGUIMath.HexToColor(0xb4b4b4ff);

        int count = 31;

        TSelfNumberSetting max = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(count, tLadder.Level);
        UIUtility.Safe_NGUI(ref Label_maxguard, StrUtil.GetText("最大上阵守卫数:{0}",max.consume));

        setBoxValue();
        setGuardItemGroup();

        // While the guide is showing, the card's collider is off, so it cannot be tapped.
        collider.enabled = !Singleton<GuideModel>.Instance.showGuide;

        RefreshLabel();
    }

    /// <summary>
    /// 宝箱ui显示
    /// </summary>
    void setBoxValue()
    {
        // The box sprite name is "box_bg_" plus boxlv, and boxlv is also the row key for setting
        // 2.
        string boxValue = "box_bg_" + tLadder.boxlv;

        UIUtility.Safe_NGUI(ref sprite_BoxLV,boxValue);
        UIUtility.Snap_Sprite(sprite_BoxLV);
        int index = 2;
        TSelfNumberSetting boxItem = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(index, tLadder.boxlv);
        // Keeps the text after the last ':', then after the last '#'. It splits that on '|' into
        // at least three parts (coin, stone, diamond), each needing four or more '_' fields. For
        // example, "x:y#a_b_100_200|a_b_5_10|a_b_1_3" shows coin "100 - 200", stone "5 - 10" and
        // diamond "1 - 3". Fewer parts throw IndexOutOfRangeException.
        string[] boxNum = boxItem.consume.Split(':');
        string[] boNum1 = boxNum[boxNum.Length - 1].Split('#');
        string[] boNum2 = boNum1[boNum1.Length -1].Split('|');

        string[] coin = boNum2[0].Split('_');
        string coinStr = string.Format("{0} - {1}", coin[2], coin[3]);
        UIUtility.Safe_NGUI(ref label_coin,coinStr);
        
        string[] stone = boNum2[1].Split('_');
        string stoneStr = string.Format("{0} - {1}", stone[2], stone[3]);
        UIUtility.Safe_NGUI(ref label_stone, stoneStr);

        string[] diamond = boNum2[2].Split('_');
        string diamondStr = string.Format("{0} - {1}", diamond[2], diamond[3]);
        UIUtility.Safe_NGUI(ref label_diamond, diamondStr);
    }
    void setGuardItemGroup()
    {
        List<string> spriteStr = new List<string>();
        // Each comma-separated entry becomes one guard cell whose data is that string, parsed by
        // NewLadderGuardItem.
        string[] arr = tLadder.deblocking.Split(',');
        spriteStr.AddRange(arr);
        guardGroup.DefaultRefresh(spriteStr);
    }
    /// <summary>
    /// Called at the end of Refresh, so the fixed headings are set after the data fields.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_top, StrUtil.GetText("解锁守卫"));
        UIUtility.Safe_NGUI(ref lb_down, StrUtil.GetText("任务宝箱"));
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("对方观看你的解法需要消耗"));
        
    }
}
