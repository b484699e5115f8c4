/*
 * Drives the attack screen that offers opponent search, direct matching by typed ID, and a
 * scrollable map of levels with a star-reward box. Refresh resets the input and cost label, then
 * CreatePVELevel rebuilds the level map and RefreshBox recomputes star progress and which box can
 * be claimed. Level items and background chunks are cached in dic and Level11 so later refreshes
 * reuse them. OnClick sends button presses to search, direct-match or box-reward requests, and the
 * box click depends on the canGetReward and minBoxId values left by the last RefreshBox.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
[PanelAttribute(UIPanelName.NewSearchView)]
public class NewSearchView : APanelBase
{
    /// <summary>
    /// Level items keyed by their position in the level table, starting at 0; entries persist
    /// across refreshes and are only reset and re-set, never re-created.
    /// </summary>
    public Dictionary<int, LevelItem> dic = new Dictionary<int, LevelItem>();
    private GameObject Button_Search;
    private GameObject Button_DirectMatch;
    private GameObject Button_Close;
    private UIInput Input_Self;
    private UILabel Label_CostGold;
    private UILabel lb_TitleLabel;
    private UILabel lb_Label_tip;
    private UILabel lb_Text;
    private UILabel lb_Match;
    private UILabel lb_input;
    private int costGold;
    private GameObject MyBox;
    private GameObject TopLevel;
    private GameObject ActivcEffect;
    private UILabel allStars;
    /// <summary>
    /// Background chunks, one for every 11 levels, in creation order; CreatePVELevel only appends
    /// chunks beyond the current count.
    /// </summary>
    private List<GameObject> Level11 = new List<GameObject>();
    /// <summary>
    /// The three prefabs are loaded when the view object is constructed, before Init runs.
    /// </summary>
    private GameObject levelCount = Resources.Load("UI/LevelCount") as GameObject;
    private GameObject ding = Resources.Load("Prefabs/Effect/lingdan") as GameObject;
    private GameObject brid = Resources.Load("Prefabs/Effect/niao") as GameObject;
    private UIScrollView LevelView;
    private UISlider StartSlider;
    /// <summary>
    /// Set by RefreshBox: true when a next box exists and total stars have reached its threshold.
    /// </summary>
    private bool canGetReward;
    /// <summary>
    /// The count of the next unclaimed box; left unchanged when RefreshBox finds no next box.
    /// </summary>
    private int minBoxId;

    public NewSearchView()
    {
        isFilm = true;
    }

    public static NewSearchView Instance
    {
        get { return Singleton<NewSearchView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Button_Search = UIUtility.Control("Button_Search", m_gameobj);
        Button_DirectMatch = UIUtility.Control("Button_DirectMatch", m_gameobj);
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        ActivcEffect = Control("ActivcEffect");
        Input_Self = UIUtility.GetComponent<UIInput>(Trans, "Input_Self");
        Label_CostGold = UIUtility.GetComponent<UILabel>(Trans, "Label_CostGold");
        // The same "Stars" child is read both as a label and as the slider in StartSlider.
        allStars = GetComponent<UILabel>("Stars");
        LevelView = GetComponent<UIScrollView>("LevelView");
        MyBox = UIUtility.BindClickEvent(Trans, "MyBox", OnClick);
        TopLevel = Control("TopLevel");
        StartSlider = UIUtility.GetComponent<UISlider>(Trans, "Stars");
        lb_TitleLabel = UIUtility.GetComponent<UILabel>(Trans, "TitleLabel");
        lb_Label_tip = UIUtility.GetComponent<UILabel>(Trans, "Label_tip");
        lb_Text = UIUtility.GetComponent<UILabel>(Trans, "Text");
        lb_Match = UIUtility.GetComponent<UILabel>(Button_DirectMatch.transform, "Label");
        lb_input = UIUtility.GetComponent<UILabel>(Input_Self.transform, "Label");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Search, OnClick);
        UIUtility.BindClickEvent(Button_DirectMatch, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Search);
        UIUtility.RemoveClickEvent(Button_DirectMatch);
        UIUtility.RemoveClickEvent(Button_Close);

    }

    public override void Refresh()
    {
        base.Refresh();
        Input_Self.value = string.Empty;

        // The gold cost comes from a number setting indexed by the player's map level.
        costGold = CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, Singleton<UserModel>.Instance.MapLevel);
        UIUtility.Safe_NGUI(ref Label_CostGold, costGold);
        CreatePVELevel();
        RefreshLabel();
    }

    private void RefreshBox(int type = 0)
    {
        canGetReward = false;
        var data = PVEModel.Instance.Info;
        // Settings group 34 lists star-box thresholds; an entry's count is the box number and
        // consume is the star total it needs.
        var array = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(34);
        TSelfNumberSetting cur = null;
        TSelfNumberSetting last = null;
        array.ForEach(x =>
        {
            // The next box is the one numbered one past the claimed count. For example, with 2
            // rewards claimed, cur is box 3 and last is box 2.
            if (PVEModel.Instance.RewardList.Count + 1 == x.count)
            {
                cur = x;
                minBoxId = x.count;
            }
            if (PVEModel.Instance.RewardList.Count == x.count)
            {
                last = x;
            }
        });
        // With no next box, every box has been claimed, so the bar is shown full.
        if (cur == null)
        {
            allStars.text = data.totalStar + "/Max";
            StartSlider.value = 1;
        }
        else
        {
            if (last == null)
            {
                allStars.text = data.totalStar + "/" + cur.consume;
                StartSlider.value = data.totalStar * 1f / float.Parse(cur.consume);
            }
            else
            {
                allStars.text = data.totalStar + "/" + cur.consume;
                // The slider shows progress within the current step. Example: last needs 20, cur
                // needs 30, totalStar is 25, so (25-20)/(30-20) = 0.5 and the text reads 25/30.
                StartSlider.value = (data.totalStar * 1f - float.Parse(last.consume)) / (float.Parse(cur.consume) - float.Parse(last.consume));
            }
        }

        canGetReward = cur != null && (data.totalStar >= int.Parse(cur.consume));
        ActivcEffect.SetActive(canGetReward);
    }

    private void CreatePVELevel()
    {
        var array = Singleton<TPveManager>.Instance.GetAllItem();
        var data = PVEModel.Instance.Info;
        RefreshBox();
        float Offsety = 0;
        float topY = 1025;
        // Chunk count is (entries - 2) / 11 with integer division. For example, 24 entries give 2
        // chunks at y 1025 and 3180. Existing chunks are not moved.
        for (int i = 1; i <= (array.Length - 2) / 11; i++)
        {
            topY = 1025 + ((i - 1) * 2155);
            if (i > Level11.Count)
            {
                GameObject items = GameObject.Instantiate<GameObject>(levelCount);
                items.GetComponent<UIDragScrollView>().scrollView = LevelView;
                LevelView.enabled = !Singleton<GuideModel>.Instance.showGuide;
                items.transform.SetParent(LevelView.transform, false);
                items.transform.localPosition = new Vector3(Offsety, topY);
                items.GetComponent<UITexture>().depth = 100 - i;
                Level11.Add(items);
            }
        }

        // topY holds the last chunk's y, or 1025 if the loop did not run, so TopLevel sits 1301
        // above it.
        TopLevel.transform.localPosition = new Vector3(120, topY + 1301);

        int allHeight = 0;
        for (int i = 0; i < array.Length - 1; i++)
        {
            // Coordinates are "x_y" with '!' standing for a minus sign; the sum of consecutive y
            // differences reduces to the last level's y minus the first's.
            allHeight += int.Parse(array[i + 1].coordinate.Split('_')[1].Replace('!', '-')) - int.Parse(array[i].coordinate.Split('_')[1].Replace('!', '-'));
        }
        float offsetX = 0;
        offsetX = -((allHeight * 1f) / (array.Length - 2));
        int index = 0;
        Array.ForEach(array, x =>
        {
            bool isNewItem = !dic.ContainsKey(index);
            if (isNewItem)
            {
                var item = LevelItem.Create(LevelView, x.coordinate);
                item.Reset();
                // Cleared levels plus the next one get state 1; cleared ones take their star count
                // from starList, and the next one gets 0. The last Set argument is the third '_'
                // field of the drop string.
                if (index < data.starList.Count + 1)
                {
                    item.Set(1, x.ID, data.starList.Count > index ? data.starList[index] : 0
                             , x.type, int.Parse(x.drop.Split('_')[2]));
                }
                else
                {
                    item.Set(0, x.ID, 0, x.type, int.Parse(x.drop.Split('_')[2]));
                }
                dic.Add(index, item);
            }
            else
            {
                dic[index].Reset();
                if (index < data.starList.Count + 1)
                {
                    dic[index].Set(1, x.ID, data.starList.Count > index ? data.starList[index] : 0
                                   , x.type, int.Parse(x.drop.Split('_')[2]));
                }
                else
                {
                    dic[index].Set(0, x.ID, 0, x.type, int.Parse(x.drop.Split('_')[2]));
                }
            }
            index++;

            // Decorations are spawned only when the level item is first created, so repeated
            // refreshes do not duplicate them.
            if (isNewItem && !string.IsNullOrEmpty(x.assemblyCoordinate))
            {
                // Entries are '#'-separated, each "kind|x_y": kind 1 spawns the bird prefab and
                // kind 2 the other effect prefab.
                var codes = x.assemblyCoordinate.Split('#');
                Array.ForEach(codes, y =>
                {
                    var s = y.Split('|');
                    GameObject newobj = null;
                    if (s[0] == "1")
                    {
                        newobj = GameObject.Instantiate(brid);

                    }
                    else if (s[0] == "2")
                    {
                        newobj = GameObject.Instantiate(ding);
                    }
                    newobj.transform.SetParent(LevelView.transform, false);
                    newobj.transform.localPosition = new Vector3(float.Parse(s[1].Split('_')[0].Replace('!', '-')), float.Parse(s[1].Split('_')[1].Replace('!', '-')));
                });
            }
        });

        // When every level has stars, the view scrolls to 1155 above the last chunk's base;
        // clipOffset moves opposite to the transform so content and clipping stay aligned.
        if (data.starList.Count >= array.Length - 2)
        {
            float lastPosy = 1025 + ((Level11.Count - 1) * 2155) + 1155;
            LevelView.transform.localPosition = new Vector2(LevelView.transform.localPosition.x, -lastPosy);
            LevelView.panel.clipOffset = new Vector2(0, lastPosy - 157);
        }
        else if (data.starList.Count > 3)
        {
            // starList.Count indexes the first uncleared level, so the view centres on the next
            // level to play.
            float lastPosy = dic[data.starList.Count].transform.localPosition.y;
            LevelView.transform.localPosition = new Vector2(LevelView.transform.localPosition.x, -lastPosy);
            LevelView.panel.clipOffset = new Vector2(0, lastPosy - 157);
        }
        else
        {
            LevelView.ResetPosition();
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Every button, including close, is ignored while CanClick returns false.
        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_Search))
        {
            NewResultView.reslutMode = ResultMode.Search;
            AttackMode.attackType = AttackType1.PVP;
            BattleInterface.NormalSearchOpponet();
        }
        else if (obj.Equals(Button_DirectMatch))
        {
            // The typed ID is parsed as a long, so the request is made only after this empty
            // check.
            if (string.IsNullOrEmpty(Input_Self.value))
            {
                DebugManager.AlertMsg("输入ID不能为空");
                return;
            }
            NewResultView.reslutMode = ResultMode.ManualMatch;
            Singleton<PlayerModel>.Instance.Attack_Type = AttackType.DirectMatch;
            Singleton<NetMsgControl>.Instance.RequestSearchOpponent(3, long.Parse(Input_Self.value), () =>
            {
                // Switching to normal attack mode and closing happen only after the server answers
                // the search.
                DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
                CloseUI();
            });
        }
        else if (obj.Equals(MyBox))
        {
            if (canGetReward)
            {
                Singleton<NetMsgControl>.Instance.RequestPVEStars(PVEModel.Instance.Type, minBoxId, () =>
                    {
                       
                        // RefreshBox runs before the lookup. If the claim has advanced minBoxId by
                        // one, minBoxId-1 names the box just claimed, whose reward string is then
                        // shown.
                        RefreshBox();
                        // Settings group 35 holds each box's reward string in consume, keyed by
                        // box count.
                        var array = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(35);
                        string data = string.Empty;
                        array.ForEach(x =>
                            {
                                if (x.count == minBoxId-1)
                                {
                                    data = x.consume;
                                }
                            });
                        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, GameConst.getShowItemInfoByStr(data));
                        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.PveBox);

                    }, true);
            }
            else
            {
                // When the box cannot be claimed, the next box's rewards are only previewed, using
                // the Show mode.
                var array = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(35);
                string data = string.Empty;
                array.ForEach(x =>
                {
                    if (x.count == minBoxId)
                    {
                        data = x.consume;
                    }
                });
                Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Show, GameConst.getShowItemInfoByStr(data));
            }
        }

    }

    public override void CloseUI()
    {
        base.CloseUI();
        // Closing clears the pending-search flag and puts the PVE type back to 1, the value a
        // later box claim sends.
        BattleInterface.WaitSearch = false;
        PVEModel.Instance.Type = 1;
    }

    /// <summary>
    /// Clearing both caches drops the references, so the next CreatePVELevel creates fresh level
    /// items and chunks.
    /// </summary>
    public void Clear()
    {
        dic.Clear();
        Level11.Clear();
    }

    public override void Destroy()
    {
        base.Destroy();
        Clear();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_TitleLabel, StrUtil.GetText(" 进攻 "));
        UIUtility.Safe_NGUI(ref lb_Label_tip, StrUtil.GetText("天梯匹配"));
        UIUtility.Safe_NGUI(ref lb_Text, StrUtil.GetText("搜索对手"));
        UIUtility.Safe_NGUI(ref lb_Match, StrUtil.GetText("切磋"));
        Input_Self.defaultText = StrUtil.GetText("输入对手的ID");
    }
}
