/*
 * Shows one model tier icon with the level at which it unlocks, and marks the tier the element is
 * currently in. A tier's threshold comes from ElementModel by the item's index, and the next
 * tier's threshold bounds the range. Both icons are resized from their native pixel size before
 * the highlight and the "current level" marker are set.
 */
using UnityEngine;

public class ModeIconItem : AItemBase
{
    UISprite Sprite_Icon;
    UILabel Label_Level;
    UISprite Sprite_AIcon;
    UILabel Label_ALevel;
    UIActiveObj ActObj_Self;
    GameObject CurrentLevelShow;
    UILabel lb_level;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Sprite_AIcon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_AIcon");
        Label_Level = UIUtility.GetComponent<UILabel>(Trans, "Label_Level");
        Label_ALevel = UIUtility.GetComponent<UILabel>(Trans, "Label_ALevel");
        ActObj_Self = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_Self");

        CurrentLevelShow = UIUtility.Control("CurrentLevelShow",m_gameobj);

        lb_level = UIUtility.GetComponent<UILabel>(CurrentLevelShow.transform, "Label_title");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        ModelInfo info = data as ModelInfo;

        // curLevel is this tier's unlock level and nextLevel the following tier's. Together they
        // bound the range in which this tier is current.
        int curLevel = GetLevelByIndex(info.index);
        int nextLevel = GetLevelByIndex(info.index + 1);

        UIUtility.Safe_NGUI(ref Label_Level, curLevel);
        UIUtility.Safe_NGUI(ref Sprite_Icon, info.spriteName);
        UIUtility.Safe_NGUI(ref Sprite_AIcon, info.spriteName);
        UIUtility.Safe_NGUI(ref Label_ALevel, info.level);

        // Switching to Free lets MakePixelPerfect restore the sprite's native size. Switching to
        // BasedOnWidth then makes the width scaling carry the height along proportionally (100 px
        // wide becomes 120).
        Sprite_Icon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        Sprite_Icon.MakePixelPerfect();
        Sprite_Icon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        Sprite_Icon.width = (int)(Sprite_Icon.width * 1.2f);
        Sprite_AIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        Sprite_AIcon.MakePixelPerfect();
        Sprite_AIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        Sprite_AIcon.width = (int)(Sprite_AIcon.width * 1.5f);

        ActObj_Self.value = false;
        // Example: thresholds 1 and 5 with level 3 highlight this tier.
        if (info.level < nextLevel && info.level >= curLevel)
        {
            ActObj_Self.value = true;
        }
        // Level 0 still highlights the first tier, whose threshold is 1, though the marker below
        // stays hidden for it.
        if (info.level == 0 && curLevel == 1)
        {
            ActObj_Self.value = true;
        }
        CurrentLevelShow.SetActive(info.level < nextLevel && info.level >= curLevel);
        RefreshLabel();
    }

    int GetLevelByIndex(int i)
    {
        // Index 0 is clamped, so indices 0 and 1 both map to table position 0.
        var index = i - 1 >= 0 ? i - 1 : 0;
        return Singleton<ElementModel>.Instance.GetLevelByIdx(index);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_level, StrUtil.GetText("等级"));
    }

}
