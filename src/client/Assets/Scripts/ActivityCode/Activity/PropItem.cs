/*
 * Shows one attachment in the mail detail grid as an icon and a count. Refresh accepts only a list
 * of exactly three ints, read as type, item id and count; any other data leaves the item as it
 * was.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameConst;

/// <summary>
/// 邮件奖励预览item
/// </summary>
public class PropItem : AItemBase
{
    protected UISprite Sprite_Icon;
    protected UILabel Label_Num;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Label_Num = UIUtility.GetComponent<UILabel>(Trans, "Label_Num");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        List<int> value = data as List<int>;
        if (value != null && value.Count == 3)
        {

            int propType = value[0];
            int itemID = value[1];
            int num = value[2];
			// The icon name depends on both the type and the item id, looked up through
			// GameConst.Currency.
			string spriteName = GameConst.Currency.getIconNameByType(propType, itemID);

            UIUtility.Safe_NGUI<UISprite>(ref Sprite_Icon, spriteName);
            UIUtility.Snap_Sprite(Sprite_Icon, 0.8f);
            UIUtility.Safe_NGUI<UILabel>(ref Label_Num, num);
        }
    }
}
