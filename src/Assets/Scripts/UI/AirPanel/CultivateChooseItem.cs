using UnityEngine;

// One action button (a CultivateType) of the menu CultivateChooseView opens over a unit.
public class CultivateChooseItem : AItemBase
{
    UISprite Sprite_Icon;
    UILabel Label_Name;

    CultivateType type;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        type = (CultivateType)(int)(object)data;
        UIUtility.Safe_NGUI(ref Sprite_Icon, Singleton<CultivateModel>.Instance.getIconNameByType(type));
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Name, Singleton<CultivateModel>.Instance.getNameByType(type));
    }

    // Folded into the menu's centre, or back in the menu grid's row.
    public void SetItemPosition(bool isFolded)
    {
        if (isFolded)
        {
            Trans.localPosition = Vector3.zero;
        }
        else
        {
            Trans.parent.GetComponent<UIGrid>().Reposition();
        }
    }
}
