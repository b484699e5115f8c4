/*
 * A grid cell that takes a numeric string as its data. It looks up the default skin for that
 * number and shows sprite "upgrade_{string}_{skinID}", snapped at scale 1.2. If no skin is found,
 * it logs and leaves the sprite unchanged.
 */
using UnityEngine;

public class NewLadderGuardItem : AItemBase
{
    UISprite sprite_icon;
    TSkin tSkin = null;
    public NewLadderGuardItem()
        : base()
    { 
    
    }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        sprite_icon = UIUtility.GetComponent<UISprite>(Trans, "sprite_icon");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        object o = data as object;
        // The cast throws unless T is string. If parsing fails, icon stays 0 and the lookup uses
        // 0.
        string str = (string)o;
        int icon = 0;
        int.TryParse(str,out icon);

        tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(icon);
        if (tSkin==null)
        {
            Debug.Log("**********参数错误*************");
            return;
        }
        string spriteStr = string.Format("upgrade_{0}_{1}", str, tSkin.ID);
        UIUtility.Safe_NGUI(ref sprite_icon, spriteStr);
        UIUtility.Snap_Sprite(sprite_icon, 1.2f,false);
    }

}
