/*
 * Shows one attribute row of the upgrade view as "from → to" text. setObj caches the labels, table
 * and arrow sprite. Refresh stores the AttrInfo, and getPara then formats it against an
 * ElementDataInfo, so Refresh must run before getPara or attrInfo is null. A GuardCostAndLevel
 * value is divided by ten and shown with one decimal. Cats and guards whose skin has an extra
 * attribute get a bonus appended as "base + bonus".
 */
using UnityEngine;

public class AttrUpgradeItem : AItemBase
{
    public UILabel Label_From;
    public UILabel Label_To;
    private UILabel Label_res;
    UITable table;
    GameObject Sprite;

    private ElementDataInfo _info;
    private AttrInfo attrInfo;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_From = UIUtility.GetComponent<UILabel>(Trans, "Label_From");
        Label_To = UIUtility.GetComponent<UILabel>(Trans, "Label_To");
        Label_res = UIUtility.GetComponent<UILabel>(Trans, "Label_res");
        table = UIUtility.GetComponent<UITable>(Trans, "Table");
        Sprite = UIUtility.Control("Sprite", m_gameobj);
    }

    public override void getPara(object args)
    {
        base.getPara(args);
        _info = args as ElementDataInfo;
        TSkin skin = Singleton<TSkinManager>.Instance.GetItem(_info.useSkin);

        float addValueFrom = 0;
        float addValueTo = 0;
        // TryParse leaves 0 for non-numeric text, so such values get a 0 bonus while their text
        // stays unchanged.
        float.TryParse(attrInfo.FromValue, out addValueFrom);
        float.TryParse(attrInfo.ToValue, out addValueTo);
        string FromValue = attrInfo.FromValue;
        string ToValue = attrInfo.ToValue;

        if (attrInfo.type == NumsettingType.GuardCostAndLevel)
        {
            // Example: "25" becomes 2.5 and is shown as "2.5".
            addValueFrom = addValueFrom / 10;
            addValueTo = addValueTo / 10.0f;
            FromValue = addValueFrom.ToString("F1");
            ToValue = addValueTo.ToString("F1");
        }

        //额外加值isWholeset eg:bashAttr 1_0.1 为攻击宝箱血量获得额外10%加成
        if (!string.IsNullOrEmpty(skin.addAttribute))
        {
            if (_info.type == UnitType.Cat || _info.type == UnitType.Guard)
            {
                var skinAdd = Singleton<CultivateModel>.Instance.getSkinAttrBySkin(skin);
                foreach (var each in skinAdd)
                {
                    Debug.Log(each.Value * addValueFrom);
                    // The tiny epsilon keeps products that land just under a whole number, such as
                    // 2.9999998, from flooring one too low. Example: bonus 0.1 on "100" gives "100
                    // + 10".
                    var afterAdd = Mathf.Floor(each.Value * addValueFrom + 0.00001f).ToString();
                    var afterAdd1 = Mathf.Floor(each.Value * addValueTo + 0.00001f).ToString();
                    if (attrInfo.type == NumsettingType.GuardCostAndLevel)
                    {
                        // For GuardCostAndLevel the bonus keeps one decimal to match the already
                        // scaled base value.
                        afterAdd = (each.Value * addValueFrom).ToString("F1");
                        afterAdd1 = (each.Value * addValueTo).ToString("F1");
                    }
                    FromValue = string.Format("{0} + {1}", FromValue, afterAdd);
                    ToValue = string.Format("{0} + {1}", ToValue, afterAdd1);
                    // Only the first skin attribute entry is applied.
                    break;
                }
            }

        }


        UIUtility.Safe_NGUI(ref Label_res, attrInfo.Title + "  ");
        UIUtility.Safe_NGUI(ref Label_From, Utils.GetNumToStr(FromValue));
        // At max level the target column shows the max-level text instead of the next value.
        string toValue = _info.IsMaxLevel ? StrUtil.GetText("满级") : ToValue;
        UIUtility.Safe_NGUI(ref Label_To, Utils.GetNumToStr(toValue));
        // The arrow sprite is shown only when there is a target value to point at.
        Sprite.SetActive(!string.IsNullOrEmpty(toValue));

        // Label text widths changed, so the table is re-laid out.
        table.Reposition();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        attrInfo = data as AttrInfo;
    }
}
