/*
 * Lets the player pick an expression and send it as a message, with the list ordered by how often
 * each expression has been sent from this device. Refresh merges the usage counts saved in a JSON
 * file under the persistent data path with the configured expression table. It then sorts the
 * list, reuses or creates one grid item per expression id, and selects the first one. Sending
 * succeeds through a server callback that adds one to that expression's count. CloseUI sorts
 * again, writes the counts back to the file and reorders the grid children to match.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class NewRemindView : APanelBase
{
	/// <summary>
	/// The prefab is loaded when the panel instance is constructed, not at Init.
	/// </summary>
	GameObject expressPrefab = Resources.Load("UI/expressIcon") as GameObject;
    GameObject Close;
    GameObject Send;

    UITexture ChosenTex;
    UILabel ChosenName;
    UILabel Desc;

    UIScrollView scroll_view;
    UIGrid grid;
    UILabel lb_title;
    UILabel lb_btn;

    ExpressionCfg localCfg;

    /// <summary>
    /// This is a cache of grid items keyed by expression id, kept across Refresh calls so items are
    /// reused rather than created again.
    /// </summary>
    public Dictionary<int, ExpressionItem> express = new Dictionary<int, ExpressionItem>();
    public static string configPath = Application.persistentDataPath+ "/expression.json";
    int chosen;

    public NewRemindView()
    {
        isFilm = true;
    }
    public static NewRemindView Instance { get { return Singleton<NewRemindView>.Instance; } }

    public override void Init()
    {
        base.Init();
        Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        Send = UIUtility.BindClickEvent(Trans, "btn_set", OnClick);

        scroll_view = GetComponent<UIScrollView>("sv");
        grid = GetComponent<UIGrid>("grid");

        ChosenTex = GetComponent<UITexture>("cur_icon");
        ChosenName = GetComponent<UILabel>("Label_name");
        Desc = GetComponent<UILabel>("Label_use (1)");
        //title
        lb_title = GetComponent<UILabel>("Label_Title");
        lb_btn = UIUtility.GetComponent<UILabel>(Send.transform, "Label_set");

    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName,isPlayTween);
    }

    public override void Refresh()
    {
        base.Refresh();
        chosen = 0;

        //1解析本地数据
        localCfg = ReadToJson();

        var exps = Singleton<TExpressionManager>.Instance.GetAllItem();
        // With no saved file, or a saved list whose length differs from the table, the counts are
        // rebuilt with every value set to zero.
        if (localCfg == null)
        {
            localCfg = new ExpressionCfg();
            Array.ForEach(exps, x=> {
                localCfg.list.Add(new ExpressionStrcut { expressID = x.id, count = 0, pic =x.picturePreset});
            });
        }
        else if (localCfg.list.Count != exps.Length)
        {
            localCfg = new ExpressionCfg();
            Array.ForEach(exps, x => {
                localCfg.list.Add(new ExpressionStrcut { expressID = x.id, count = 0,pic = x.picturePreset });
            });
        }
        else 
        {
            // With equal lengths, only table ids missing from the saved list are added, so saved
            // entries whose ids left the table are kept.
            Array.ForEach(exps, x =>
            {
                bool contain = false;
                for(int i =0; i<localCfg.list.Count; i++)
                {
                    if (localCfg.list[i].expressID == x.id)
                    {
                        contain = true;
                        break;
                    }
                }
                if (!contain)
                { localCfg.list.Add(new ExpressionStrcut { expressID = x.id, count = 0, pic = x.picturePreset }); }
            });
        }

        // Most-used expressions come first, and ties go by lower id; counts 2, 0 and 0 for ids 3,
        // 1 and 2 give the order 3, 1, 2.
        localCfg.list.Sort(new ExpressionCompare());

        localCfg.list.ForEach(x=>
        {
            if (express.ContainsKey(x.expressID))
            {
                express[x.expressID].SetTex(x.expressID, x.pic, y =>
                {
                    ChosenStatus(y);
                });
            }
            else
            {
                var item = ExpressionItem.Create(expressPrefab, grid.transform);
                item.SetTex(x.expressID,x.pic, y =>
                {
                    ChosenStatus(y);
                });
                express.Add(x.expressID, item);
            }
        });
        
        //看看排序后的效果
        grid.Reposition();
        //接着需要判断默认状态
        express[localCfg.list[0].expressID].SetChosen(null);

        scroll_view.ResetPosition();

        RefreshLabel();
    }

    /// <summary>
    /// 选择了一个之后应该需要做的事情
    /// </summary>
    void ChosenStatus(ExpressionItem y)
    {
        if (y == null)
        {
            return;
        }
        chosen = y.id;
        // The name and description come from a linear search of the table. If no entry matches the
        // chosen id, texConfig stays null and the next lines throw.
        var texConfigs = Singleton<TExpressionManager>.Instance.GetAllItem();
        TExpression texConfig = null;
        Array.ForEach(texConfigs, x=> 
        {
            if (x.id == chosen)
                texConfig = x;
        });
        ChosenTex.mainTexture = y.tt.mainTexture;
        ChosenName.text = StrUtil.GetText(texConfig.name);
        Desc.text = StrUtil.GetText(texConfig.desc); 
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        //发送消息
        if (obj.Equals(Send))
        {
            // chosen is 0 until an item is selected, so that value is sent if nothing was picked.
            Singleton<NetMsgControl>.Instance.RequestRemind(chosen, () =>
            {
                localCfg.list.ForEach(x =>
                {
                    if (x.expressID == chosen)
                    {
                        // The entries are shared objects, so this raises the stored count in
                        // place. It reaches the file only when CloseUI saves it.
                        x.count++;
                    }
                });
                DebugManager.AlertMsg("留言发送成功");
                CloseUI();
                NewResultView.Instance.ResetRemind();

            }, true);
        }
        else if (obj.Equals(Close))
        {
            CloseUI();
        }
    }

    void SaveToJson(ExpressionCfg cfg)
    {
        FileService.ReplaceFile(configPath, JsonMapper.ToJson(cfg));

    }

    ExpressionCfg ReadToJson()
    {
        var fileInfo = FileService.ReadFile(configPath);
        if (string.IsNullOrEmpty(fileInfo))
        {
            return null;
        }
        return JsonMapper.ToObject<ExpressionCfg>(fileInfo);
    }

    public override void CloseUI()
    {
        base.CloseUI();

        //排个序
        localCfg.list.Sort(new ExpressionCompare());
        //保存数据到json
        SaveToJson(localCfg);

        // Each grid child is moved to the sibling index of its id in the sorted list, so the
        // display order follows the updated counts.
        for(int i=0;i<localCfg.list.Count;i++)
        {
            foreach(var j in express.Keys)
            {
                if ( express[j].id == localCfg.list[i].expressID)
                {
                    express[j].transform.SetSiblingIndex(i);
                }
            }
        }
    }
    /// <summary>
    /// 清空缓存的表情项
    /// </summary>
    public void Clear()
    {
        // Only the dictionary is emptied, so the next Refresh creates new items for every id.
        express.Clear();
    }

    /// <summary>
    /// 语言刷新
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("留言"));
        UIUtility.Safe_NGUI(ref lb_btn, StrUtil.GetText("发送"));
    }
}

//应该存储一个表情和一个发使用次数的列表
public class ExpressionCfg
{
    /// <summary>
    /// Each entry holds one expression id, how many times it was sent, and its picture.
    /// </summary>
    public List<ExpressionStrcut> list = new List<ExpressionStrcut>();
}

public class ExpressionStrcut
{
    public int expressID;
    public int count;
    public string pic;
}

public class ExpressionCompare : IComparer<ExpressionStrcut>
{
    public int Compare(ExpressionStrcut x, ExpressionStrcut y)
    {
        // The comparison orders by higher count first, then by lower id. It returns 1 in every
        // other case, including two entries with the same count and the same id.
        if(x.count > y.count)
        {
            return -1;
        }
        else
        {
            if (x.count == y.count)
            {
                if (x.expressID < y.expressID)
                {
                    return -1;
                }
            }
        }
        return 1;
    }
}
