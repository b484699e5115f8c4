/*
 * Runs the home base through a small state machine: none asks for load, load rebuilds the map and
 * every entity from DataManager's loaded data, and manage then refreshes every entity's tags each
 * frame and turns taps and long presses into the cultivate menu. Units, resting units and builds
 * live in three DataManager dictionaries that Entities() walks as one sequence, and every lookup,
 * tag update and touch test goes through it. The public methods let other code add, remove or
 * reskin entities in place, and each one keeps those dictionaries and the overlap layout in step.
 * FSMinit must run before the first unpaused Update, because fsm is only built there.
 */
using System.Collections.Generic;
using FSM;
using UnityEngine;

/// <summary>
/// 主城:点击单位打开培养菜单
/// </summary>
public class HomeMode : ModeBase
{
    /// <summary>
    /// Set in Awake, so the instance that woke most recently is the one returned.
    /// </summary>
    private static HomeMode m_instant;

    public static HomeMode instant
    {
        get { return m_instant; }
    }

    public Entity upgradingEntity;
    /// <summary>
    /// Drives the transitions: the none state moves it to load, and GetData moves it to manage so
    /// the load-to-manage transition can pass its check.
    /// </summary>
    public HomeModeState targetState;

    private LTStateMachine fsm;
    private LTState none, load, manage;

    /// <summary>
    /// Press state for Control: the entity under the press, seconds since the press, and whether a
    /// long press has already opened the menu during this hold.
    /// </summary>
    private Entity unitsChoosed;
    private float downTime;
    private bool isLongClick;

    void Awake()
    {
        m_instant = this;
        modeType = ModeType.homeMode;
    }

    void Update()
    {
        if (!pause)
        {
            // While pause is true the state machine does not advance, so tag refresh and input
            // handling both stop.
            fsm.UpdateCallback(Time.deltaTime);
        }
    }

    public override void FSMinit()
    {
        none = new LTState();
        // After ResetParam sets targetState to none, the first update here asks for load.
        none.OnUpdate += (deltaTime) =>
        {
            if (targetState == HomeModeState.none)
            {
                targetState = HomeModeState.load;
            }
        };

        load = new LTState();
        // Load calls GetData, which rebuilds everything and sets targetState to manage, so leaving
        // load happens on a later check.
        load.OnEnter += (state) => Load();
        load.OnExit += (state) => LoadingView.instance.modeLoadFinish = true;

        manage = new LTState();
        manage.OnUpdate += (deltaTime) =>
        {
            // Iterates over a list copied from all three dictionaries, so a change to them during
            // UpdateTag cannot break the enumeration.
            foreach (KeyValuePair<Entity, UnitsData> pair in new List<KeyValuePair<Entity, UnitsData>>(Entities()))
            {
                pair.Key.UpdateTag();
            }
            if (canControl)
            {
                Control(deltaTime);
            }
        };

        // Only none to load and load to manage exist; manage has no way out, so a reload starts
        // again with ResetParam.
        LTTransition none_load = new LTTransition(none, load);
        none_load.OnCheck += () => targetState == HomeModeState.load;
        none.AddTransition(none_load);
        LTTransition load_manage = new LTTransition(load, manage);
        load_manage.OnCheck += () => targetState == HomeModeState.manage;
        load.AddTransition(load_manage);

        fsm = new LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(manage);
    }

    public override void ResetParam()
    {
        base.ResetParam();
        canControl = true;
        // Back to none, so the next update starts the none, load, manage chain again.
        targetState = HomeModeState.none;
    }

    //战斗、回放、检查后回来,重新读主城布局
    public override void GetData()
    {
        // The map is set up first, the old entities are cleared, and only after the new ones are
        // built does targetState allow the move into manage.
        Singleton<MapModel>.Instance.InitHomeMap();
        DeleteAllEntity();
        CreatAllEntity();
        targetState = HomeModeState.manage;
    }

    public override void CreatAllEntity()
    {
        base.CreatAllEntity();
        CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
        CreatDoor(DataManager.instant.loadedDoor);
        CreatBox(DataManager.instant.loadedBox);
        CreatGards(DataManager.instant.loadedGards);
        CreatWaitGards(DataManager.instant.loadedWaitGards);
        CreatItem(DataManager.instant.loadedItem);
        foreach (UnitsData data in DataManager.instant.loadedBuilds)
        {
            CreatBuild(data);
        }
        // Runs once every unit is built, so units sharing a point are spread against the final
        // set.
        AllOverlapOffset();
        foreach (KeyValuePair<Entity, UnitsData> pair in Entities())
        {
            // Entities with no element info are left as they are, with no tags.
            InitEntity(pair.Key, pair.Value);
        }
    }

    private void CreatBuild(UnitsData data)
    {
        // The Build component is the key, so the same entity is found again by Entities() and by
        // UpdataBuildSkin.
        DataManager.instant.currentBuildsData[CreatEntity<Build>(data)] = data;
    }

    //设置元素等级、升级标签和数据
    private void InitEntity(Entity entity, UnitsData data)
    {
        ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoById(data.onlyId);
        if (info == null)
        {
            // Without element info the entity gets no level or upgrade tag, and Touched will not
            // select it either.
            return;
        }
        UITagManager.instant.CreateUITag(UITagType.LevelTag, entity.gameObject);
        UITagManager.instant.CreateUITag(UITagType.UpgradeTag, entity.gameObject);
        entity.LevelTag.LevelLabel.text = info.Level + string.Empty;
        entity.InitInfo(info);
        if (info.IsUpgrade)
        {
            entity.BeginUpgrade();
        }
    }

    //点击打开培养菜单,长按一秒立即打开
    private void Control(float deltaTime)
    {
        // Grows every frame and is reset on press, so while the button is held it is the hold time
        // in seconds.
        downTime += deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            downTime = 0;
            isLongClick = false;
            unitsChoosed = Touched();
        }
        else if (Input.GetMouseButton(0) && unitsChoosed != null && downTime >= GlobalDefine.LongClickTime && !isLongClick)
        {
            // Set so that a long press opens the menu only once per hold and the release that
            // follows does not open it again as a click.
            isLongClick = true;
            ShowChoose(unitsChoosed, true);
        }
        else if (Input.GetMouseButtonUp(0) && unitsChoosed != null)
        {
            // A short click opens the menu only if the release lands on the same entity as the
            // press; pressing on A and releasing over B opens nothing.
            if (!isLongClick && Touched() == unitsChoosed)
            {
                ShowChoose(unitsChoosed, false);
            }
            unitsChoosed = null;
        }
    }

    private Entity Touched()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Layer mask 1 limits the ray to Unity's layer 0 (Default), so colliders on other layers
        // are not hit.
        if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, 1))
        {
            return null;
        }
        // Null when the hit collider carries no Entity, and the loop then matches nothing.
        Entity entity = hit.collider.GetComponent<Entity>();
        foreach (KeyValuePair<Entity, UnitsData> pair in Entities())
        {
            // Accepts only a registered entity that also has element info, the same condition
            // InitEntity needs before it adds tags.
            if (pair.Key == entity && Singleton<ElementModel>.Instance.GetElementInfoById(pair.Value.onlyId) != null)
            {
                return entity;
            }
        }
        return null;
    }

    private void ShowChoose(Entity entity, bool isLongpress)
    {
        UnitsData data = null;
        foreach (KeyValuePair<Entity, UnitsData> pair in Entities())
        {
            if (pair.Key == entity)
            {
                data = pair.Value;
            }
        }
        // An entity missing from the three dictionaries opens no menu.
        if (data == null)
        {
            return;
        }
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateChooseView);
        CultivateChooseView.Instance.RefreshContent(Singleton<ElementModel>.Instance.GetElementInfoById(data.onlyId), data, isLongpress);
        CultivateChooseView.Instance.setElementEffect(entity.transform);
        // Guards can also have a click callback, which runs after the menu has been filled.
        Gard gard = entity as Gard;
        if (gard != null && gard.OnClick != null)
        {
            gard.OnClick();
        }
    }

    /// <summary>
    /// Yields lazily from the live dictionaries in this order: units, resting units, then builds.
    /// Lookups therefore return the first match in that order, and callers must not change the
    /// dictionaries while they enumerate.
    /// </summary>
    private IEnumerable<KeyValuePair<Entity, UnitsData>> Entities()
    {
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            yield return new KeyValuePair<Entity, UnitsData>(pair.Key, pair.Value);
        }
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentRestUnitsData)
        {
            yield return new KeyValuePair<Entity, UnitsData>(pair.Key, pair.Value);
        }
        foreach (KeyValuePair<Build, UnitsData> pair in DataManager.instant.currentBuildsData)
        {
            yield return new KeyValuePair<Entity, UnitsData>(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Returns the first entity whose data type equals the given value, or null if there is none.
    /// </summary>
    private Entity GetEntityByType(int type)
    {
        foreach (KeyValuePair<Entity, UnitsData> pair in Entities())
        {
            if (pair.Value.type == type)
            {
                return pair.Key;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up by onlyId across all three dictionaries and returns null if nothing matches.
    /// </summary>
    public Entity GetEntity(long onlyId)
    {
        foreach (KeyValuePair<Entity, UnitsData> pair in Entities())
        {
            if (pair.Value.onlyId == onlyId)
            {
                return pair.Key;
            }
        }
        return null;
    }

    //指向该类元素(如升级宝箱)
    public void CreatArrowTag(int actionType)
    {
        Entity entity = GetEntityByType(actionType);
        if (entity.ArrowTag == null)
        {
            UITagManager.instant.CreateUITag(UITagType.ArrowTag, entity.gameObject);
        }
        // An existing arrow tag is reused; only its action type and visibility are set again.
        entity.ArrowTag.CurActionType = actionType;
        entity.ArrowTag.Pos.SetActive(true);
    }

    public void OnCreateGuard(UnitsData data)
    {
        // Data with isRest equal to 1 goes into the resting dictionary and any other value goes
        // into the active one. The overlap spread is then run again, so units sharing the point
        // shift to make room.
        Units gard = CreatEntity<Units>(data);
        (data.isRest == 1 ? DataManager.instant.currentRestUnitsData : DataManager.instant.currentUnitsData)[gard] = data;
        InitEntity(gard, data);
        AllOverlapOffset();
    }

    public void OnReMoveGuard(long onlyId)
    {
        Units gard = (Units)GetEntity(onlyId);
        if (gard != null)
        {
            // Removed from both dictionaries, because the guard may be in either one.
            DataManager.instant.currentUnitsData.Remove(gard);
            DataManager.instant.currentRestUnitsData.Remove(gard);
            Destroy(gard.gameObject);
        }
    }

    //换皮肤后重建模型
    public void UpdataGuadSkin(UnitsData data)
    {
        // A skin change destroys the model and builds it again, so the new model gets fresh tags
        // through InitEntity.
        OnReMoveGuard(data.onlyId);
        OnCreateGuard(data);
    }

    //门和宝箱是Units,其余建筑是Build
    public void UpdataBuildSkin(UnitsData data, int actionType)
    {
        // Doors and boxes are Units kept in currentUnitsData, and every other type here is a Build
        // kept in currentBuildsData.
        Entity entity = GetEntityByType(actionType);
        Units units = entity as Units;
        if (units != null)
        {
            DataManager.instant.currentUnitsData.Remove(units);
        }
        else
        {
            DataManager.instant.currentBuildsData.Remove((Build)entity);
        }
        Destroy(entity.gameObject);
        // The door is checked first because it is also a Units; any other Units is rebuilt as a
        // box.
        if (actionType == (int)EntityType.Door)
        {
            CreatDoor(data);
        }
        else if (units != null)
        {
            CreatBox(data);
        }
        else
        {
            CreatBuild(data);
        }
        AllOverlapOffset();
        // The entity is looked up again by type, because the old one has been destroyed and the
        // new one is a different object.
        InitEntity(GetEntityByType(actionType), data);
    }

    //立即完成升级
    public void UpgradeElement(long onlyId)
    {
        // The entity finishes its upgrade at once, and no entity is marked as upgrading any
        // longer.
        GetEntity(onlyId).OnUpgradeFinished();
        upgradingEntity = null;
    }

    public void showEffect(long onlyId)
    {
        EffectManager.instant.CreateEffect(EffectType.ChangeSkin, GetEntity(onlyId).transform, true);
    }

    //加速(3金币 4猫石)
    public void ShowElfEffect(int buyType)
    {
        // Every other buyType shows no effect.
        if (buyType == 3 || buyType == 4)
        {
            Entity producer = GetEntityByType(buyType == 3 ? (int)EntityType.GoldCreater : (int)EntityType.StoneCreater);
            EffectManager.instant.CreateEffect(buyType == 3 ? EffectType.YellowStartEffect : EffectType.PurpleStartEffect, producer.transform, true);
        }
    }
}
