/*
 * Routes task-bar button clicks to actions keyed by task id, and reads per-level reward ranges
 * from the task config. Awake registers the singleton and builds goToFuncDic, and GetGoToFuc hands
 * a handler out. Each handler goes through CommonFunc, which claims the reward when the bar
 * reports full completion and otherwise runs the handler's jump action. Most jump actions open the
 * home view through GoHomeViewToDo and park the follow-up on TaskView. Task 10006 scans units,
 * resting units and buildings to pick the lowest-level, cheapest-to-upgrade entity, then opens
 * either the guard shop or the upgrade view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskDataManager : MonoBehaviour {
    /// <summary>
    /// Set only in Awake, so instance returns null until some TaskDataManager has woken, and a
    /// later Awake replaces it.
    /// </summary>
    private static TaskDataManager uniqueInstance;
    private TaskDataManager() { }
    public static TaskDataManager instance {
        get {
            return uniqueInstance;
        }
    }
    private void Awake() {
        // Must come before the dictionary below, whose delegates are bound through instance; with
        // a null instance, building them would throw.
        TaskDataManager.uniqueInstance = this;
        // Replaces the empty dictionary from the field initializer; ids outside 10001–10007 get no
        // handler.
        goToFuncDic = new Dictionary<int, UIEventListener.VoidDelegate>() {
            { 10001, instance.Func10001 },
            { 10002, instance.Func10002 },
            { 10003, instance.Func10003 },
            { 10004, instance.Func10004 },
            { 10005, instance.Func10005 },
            { 10006, instance.Func10006 },
            { 10007, instance.Func10007 },
        };
    }
    private Dictionary<int, UIEventListener.VoidDelegate> goToFuncDic = new Dictionary<int, UIEventListener.VoidDelegate>();
    /// <summary>
    /// Returns null for unregistered ids, so callers must check before attaching the delegate.
    /// </summary>
    public UIEventListener.VoidDelegate GetGoToFuc(int id) {
        if (!goToFuncDic.ContainsKey(id)) {
            return null;
        }
        return goToFuncDic[id];
    }


    #region Func
    void Func10001(GameObject go) {
        // Empty jump: for an unfinished task, clicking only plays the sound and refreshes
        // TaskView.
        CommonFunc(go, () => {
        });
    }
    void Func10002(GameObject go) {
        CommonFunc(go, () => {
            GoHomeViewToDo(delegate () {
                // Not run during this click; it is stored on TaskView.OnHideToDo and runs only
                // when TaskView invokes that field.
                HomeView.instance.OnClickAttackBtn(go);
            });
        });
    }
    void Func10003(GameObject go) {
        CommonFunc(go, () => {
        });
    }
    void Func10004(GameObject go) {
        CommonFunc(go, () => {
            GoHomeViewToDo(delegate () {
                HomeView.instance.OnClickEditBtn(go);
            });
        });
    }
    void Func10005(GameObject go) {
        CommonFunc(go, () => {
            GoHomeViewToDo(delegate () {
                // Log data is fetched by a coroutine started on this component, and the view is
                // opened from the callback passed to it.
                StartCoroutine(DataManager.instant.GetDefendLogData(delegate () {
                    ViewManager.instance.ShowChildView(ViewType.DefendLogView, true);
                }));
            });
        });
    }
    void Func10006(GameObject go) {
        CommonFunc(go, () => {
            GoHomeViewToDo(delegate () {
                // choosedLevel starts at -1 so that the first unit seeds currentChoosedEntity;
                // after that it counts Gard keys through FindUnits. If currentUnitsData is empty,
                // no seed happens, the count starts from -1, and comparisons use whatever entity
                // was chosen earlier.
                int choosedLevel = -1;
                int _choosedCostGold = 0;
                foreach (var item in DataManager.instant.currentUnitsData) {
                    if (choosedLevel < 0) {
                        DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(item.Key, item.Value);
                        choosedLevel = 0;
                    }
                    FindUnits(item, ref choosedLevel, ref _choosedCostGold);
                }

                // Resting units are compared and counted the same way.
                foreach (var item in DataManager.instant.currentRestUnitsData) {
                    FindUnits(item, ref choosedLevel, ref _choosedCostGold);
                }

                // Buildings repeat the FindUnits selection inline but add nothing to the Gard
                // count.
                foreach (var item in DataManager.instant.currentBuildsData) {
                    if (HomeMode.instant.upgradingEntity == item.Key) continue;

                    if (item.Value.level < DataManager.instant.currentChoosedEntity.Value.level) {
                        DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(item.Key, item.Value);
                        if (item.Value.type > 100 && item.Value.type < 200) {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[10000 + item.Value.level].ugradeCostGold;
                        } else if (item.Value.type > 200 && item.Value.type < 300) {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[20000 + item.Value.level].ugradeCostGold;
                        } else {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[item.Value.type * 100 + item.Value.level].ugradeCostGold;
                        }
                    } else if (item.Value.level == DataManager.instant.currentChoosedEntity.Value.level) {
                        KeyValuePair<Entity, UnitsData> tempData = DataManager.instant.currentChoosedEntity;

                        int curGetGold = 0;
                        if (item.Value.type > 100 && item.Value.type < 200) {
                            curGetGold = ConfigDataGameValue.id_gameValueDic[10000 + item.Value.level].ugradeCostGold;
                        } else if (item.Value.type > 200 && item.Value.type < 300) {
                            curGetGold = ConfigDataGameValue.id_gameValueDic[20000 + item.Value.level].ugradeCostGold;
                        } else {
                            curGetGold = ConfigDataGameValue.id_gameValueDic[item.Value.type * 100 + item.Value.level].ugradeCostGold;
                        }
                        if (tempData.Value.type > 100 && tempData.Value.type < 200) {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[10000 + tempData.Value.level].ugradeCostGold;
                        } else if (tempData.Value.type > 200 && tempData.Value.type < 300) {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[20000 + tempData.Value.level].ugradeCostGold;
                        } else {
                            _choosedCostGold = ConfigDataGameValue.id_gameValueDic[tempData.Value.type * 100 + tempData.Value.level].ugradeCostGold;
                        }
                        if (curGetGold < _choosedCostGold) {
                            DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(item.Key, item.Value);
                            _choosedCostGold = curGetGold;
                        }
                    }
                }

                // Example: 5 guards and a chosen entity at level 3 give 2 < 3, so the shop opens.
                // At level 2 the test fails, and the next guard's creation cost, keyed 50000 plus
                // homeGardNum, is weighed against the chosen upgrade cost.
                if (choosedLevel - 3 < DataManager.instant.currentChoosedEntity.Value.level) {
                    ViewManager.instance.ShowChildView(ViewType.Shop_GardView, false);
                } else {
                    // A cheaper new guard opens the shop; an equal or cheaper upgrade opens the
                    // upgrade view.
                    if (ConfigDataGameValue.id_gameValueDic[50000 + DataManager.instant.homeGardNum].creatCostGold < _choosedCostGold) {
                        ViewManager.instance.ShowChildView(ViewType.Shop_GardView, false);
                    }
                    else {
                        ViewManager.instance.ShowChildView(ViewType.UpgradeView, false);
                    }
                }
            });
        });
    }
    void Func10007(GameObject go) {
        CommonFunc(go, () => {
            GoHomeViewToDo(delegate () {
                HomeView.instance.OnClickAttackBtn(go);
            });
        });
    }
    //查找建筑
    private void FindUnits(KeyValuePair<Units, UnitsData> item,ref int GardsCount,ref int _choosedCostGold) {
        // Counts the item if its key is a Gard, even when it is the entity being upgraded, and
        // only then skips that entity for selection. A lower level always wins. At equal level the
        // strictly cheaper upgrade wins and ties keep the earlier choice, leaving _choosedCostGold
        // holding the winner's cost.
        if (item.Key is Gard) {
            GardsCount++;
        }
        if (HomeMode.instant.upgradingEntity == item.Key) return;

        if (item.Value.level < DataManager.instant.currentChoosedEntity.Value.level) {
            DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(item.Key,item.Value);
            // The cost key depends on type. Above 100 and below 200 uses 10000 plus level, so
            // level 3 gives 10003. Above 200 and below 300 uses 20000 plus level. Any other type
            // uses type times 100 plus level, so type 305 at level 2 gives 30502. A missing key
            // throws.
            if (item.Value.type > 100 && item.Value.type < 200) {
                _choosedCostGold = ConfigDataGameValue.id_gameValueDic[10000 + item.Value.level].ugradeCostGold;
            } else if (item.Value.type > 200 && item.Value.type < 300) {
                _choosedCostGold = ConfigDataGameValue.id_gameValueDic[20000 + item.Value.level].ugradeCostGold;
            } else {
                _choosedCostGold = ConfigDataGameValue.id_gameValueDic[item.Value.type * 100 + item.Value.level].ugradeCostGold;
            }
        }else if (item.Value.level == DataManager.instant.currentChoosedEntity.Value.level) {
            KeyValuePair<Entity, UnitsData> tempData = DataManager.instant.currentChoosedEntity;

            int curGetGold = 0;
            if (item.Value.type > 100 && item.Value.type < 200 ) {
                curGetGold = ConfigDataGameValue.id_gameValueDic[10000 + item.Value.level].ugradeCostGold;
            } else if (item.Value.type > 200 && item.Value.type < 300) {
                curGetGold = ConfigDataGameValue.id_gameValueDic[20000 + item.Value.level].ugradeCostGold;
            } else {
                curGetGold = ConfigDataGameValue.id_gameValueDic[item.Value.type * 100 + item.Value.level].ugradeCostGold;
            }
            int _choosedGetGold = 0;
            if (tempData.Value.type > 100 && tempData.Value.type < 200) {
                _choosedGetGold = ConfigDataGameValue.id_gameValueDic[10000 + tempData.Value.level].ugradeCostGold;
            } else if (tempData.Value.type > 200 && tempData.Value.type < 300) {
                _choosedGetGold = ConfigDataGameValue.id_gameValueDic[20000 + tempData.Value.level].ugradeCostGold;
            } else {
                _choosedGetGold = ConfigDataGameValue.id_gameValueDic[tempData.Value.type * 100 + tempData.Value.level].ugradeCostGold;
            }
            // The carried cost is reset to the current choice's cost before comparing, so
            // afterwards it always matches currentChoosedEntity.
            _choosedCostGold = _choosedGetGold;
            if (curGetGold < _choosedGetGold) {
                DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(item.Key, item.Value);
                _choosedCostGold = curGetGold;
            }
        }
    }
    /// <summary>
    /// go must sit two levels below an object carrying TaskBar. A bar at 100% or more claims the
    /// reward instead of jumping, and either way TaskView reloads its UI data afterwards.
    /// </summary>
    void CommonFunc(GameObject go, Action cb) {
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        var t = go.transform.parent.parent;
        TaskBar taskBar = t.GetComponent<TaskBar>();
        if (taskBar.CompletionPercent >= 1) {
            GetTaskAward(taskBar);
            Debug.Log(taskBar.id + "获取奖励");
        } else {
            cb();
            Debug.Log(taskBar.id + "执行跳转");
        }
        TaskView.instance.GetAllUiData();
    }
    void GetTaskAward(TaskBar bar) {
        DataManager.instant.GetTaskAward(bar);
    }
    /// <summary>
    /// Blocks home-view control, opens HomeView with the NoShowMusic argument, and stores the
    /// action on TaskView instead of calling it.
    /// </summary>
    void GoHomeViewToDo(TaskView.OnHide OnHideToDo) {
        HomeView.instance.CanControlFlag = false;
        ViewManager.instance.ShowView(ViewType.HomeView, new object[] { "NoShowMusic" });
        TaskView.instance.OnHideToDo = OnHideToDo;
    }
    #endregion
    # region 数字转换
    /// <summary>
    /// Reward arrays are indexed by home level minus one, so level 1 reads index 0. ulevel must be
    /// between 1 and the array length, or the index throws; the same holds for every getter below.
    /// </summary>
    public int GetMinGold(int id) {
        return ConfigDataTask.id_taskDic[id].Gold_min[DataManager.instant.homeLocalData.ulevel - 1];
    }
    public int GetMaxGold(int id) {
        return ConfigDataTask.id_taskDic[id].Gold_max[DataManager.instant.homeLocalData.ulevel - 1];
    }
    public int GetMinStone(int id) {
        return ConfigDataTask.id_taskDic[id].Stone_min[DataManager.instant.homeLocalData.ulevel - 1];
    }
    public int GetMaxStone(int id) {
        return ConfigDataTask.id_taskDic[id].Stone_max[DataManager.instant.homeLocalData.ulevel - 1];
    }
    public int GetMinDiamond(int id) {
        return ConfigDataTask.id_taskDic[id].Diamond_min[DataManager.instant.homeLocalData.ulevel - 1];
    }
    public int GetMaxDiamond(int id) {
        return ConfigDataTask.id_taskDic[id].Diamond_max[DataManager.instant.homeLocalData.ulevel - 1];
    }

    #endregion
}
