/*
 * Fills one gift package entry from a TPackage: the name, the description, the icon, the price
 * text chosen by buyType, and up to two reward slots parsed from pacProp. The package is kept in
 * the public _info field so the shop view can read its name and ID.
 */
using System;
using UnityEngine;

public class BuyGiftsBtn : MonoBehaviour
{
    public UILabel TreasureNameLabel;
    public UILabel CostDiamondLabel;
    public UILabel ExplainLabel;

    public UISprite Sprite_Icon;

    public GameObject Button_Details;
    public GameObject ConfirmBuyBtn;

    public TPackage _info;

    public int ID
    {
        get
        {
            // Returns 0 until Refresh has stored a package.
            return _info == null ? 0 : _info.ID;
        }
    }

    public GameObject[] arrayGameobject;

    public GameObject info;
    // Use this for initialization
    void Start ()
    {
		
	}

    public void Refresh(TPackage data)
    {
        _info = data;
        TreasureNameLabel.text = data.name;
        ExplainLabel.text = data.des;
        if (string.IsNullOrEmpty(data.icon))
        {
            Sprite_Icon.spriteName = "&^%#$$";
        }
        else
        {
            Sprite_Icon.spriteName = data.icon;
        }
         
        // Resizes the icon widget to the chosen sprite's native size.
        Sprite_Icon.MakePixelPerfect();
         
        int buyType = data.buyType;
        // buyType 4 shows recharge text and hides the details button. Every other buyType shows
        // the price with two decimals, so need = 6 reads "¥6.00".
        switch (buyType)
        {
            case 4:
                CostDiamondLabel.text = "充值任意金额获得";
                Button_Details.SetActive(false);
                UIUtility.GetComponent<UILabel>(ConfirmBuyBtn.transform, "Label_recharge").text = "跳转到充值?";
                break;
            default:
                CostDiamondLabel.text = "购买: ¥" + data.need.ToString("#0.00");
                UIUtility.GetComponent<UILabel>(ConfirmBuyBtn.transform, "Label_recharge").text = "确认购买?";
                break;
        }

        // pacProp holds '|'-separated entries, and each entry holds '_'-separated fields. Field 0
        // is parsed as an int GoodsType and field 2 is the amount shown. An entry with fewer than
        // three fields, or a non-numeric field 0, throws.
        string[] count = data.pacProp.Split('|');
        for (int i = 0; i < count.Length; i++)
        {
            // Only the first two entries are shown, so arrayGameobject needs at least two slots.
            if (i >= 2)
            {
                continue;
            }
            string[] item = count[i].Split('_');
            UISprite sp_item = UIUtility.GetComponent<UISprite>(arrayGameobject[i].transform, "Sprite_dd");
            UILabel la_item = UIUtility.GetComponent<UILabel>(arrayGameobject[i].transform, "label_num");
            switch ((GoodsType)int.Parse(item[0]))
            {
                case GoodsType.GROWUPGOLD:
                    sp_item.spriteName = "common_gold_icon";
                    break;
                case GoodsType.SYSTEMGOLD:
                    sp_item.spriteName = "common_protectGold_icon";
                    break;
                case GoodsType.BLUESPIRIT:
                    sp_item.spriteName = "common_blueSpirit_icon";
                    break;
                case GoodsType.CUP:
                    sp_item.spriteName = "common_cup_icon";
                    break;
                case GoodsType.SKIN:
                    sp_item.spriteName = "sssss";
                    break;
                case GoodsType.DIAMOND:
                    sp_item.spriteName = "common_diamond_icon";
                    break;
                case GoodsType.STONE:
                    sp_item.spriteName = "common_stone_icon";
                    break;
                // Unknown goods types keep the sprite the slot already has.
                default:
                    break;
            }
            if (i == 0)
            {
                // With one entry, slot 0 shows just its amount and slot 1 is hidden. With "A|B",
                // slot 0 shows A's amount followed by " +". With three or more entries, slot 1
                // also ends in "...".
                la_item.text = item[2] + (count.Length > 1 ? " +" : string.Empty);
                if(count.Length <= 1)
                {
                    arrayGameobject[1].SetActive(false);
                }
            }
            else
            {
                arrayGameobject[1].SetActive(true);
                la_item.text = item[2] + (count.Length > 2 ? "..." : string.Empty);
            }
        }
    }
}
