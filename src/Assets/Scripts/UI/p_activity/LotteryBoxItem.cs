/*
 * Shows one lottery milestone box, identified by a draw count threshold, in one of three states
 * taken from LotteryMgr: not yet reached, reached but unclaimed, or claimed. Refresh picks the
 * closed or open sprite and toggles the glow effect and red point. A click is passed to
 * OnClickEvent only while canOpen is set.
 */
using System; 

public class LotteryBoxItem : AItemBase
{
    public Action<LotteryBoxItem> OnClickEvent;

    public TSelfNumberSetting info;
    private UISprite sprite_box1;
    private UILabel box_title;
    private UnityEngine.GameObject box_effect;
    private UnityEngine.GameObject redPt;

    private bool canOpen;
    private int idx;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);

        box_effect = UIUtility.Control("box_effect", m_gameobj);
        redPt = UIUtility.Control("CanOpen", m_gameobj);        

        sprite_box1 = UIUtility.GetComponent<UISprite>(Trans, "sprite_box1");
        box_title = UIUtility.GetComponent<UILabel>(Trans, "box_title");
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        info = data as TSelfNumberSetting;
        if (info == null) { return; }

        // This is the 1-based position of this box in LotteryMgr's box list, used as the sprite
        // name suffix, so the second box gives active_luckDrawCase_icon_2. It is 0 when no box has
        // this count.
        idx = Singleton<LotteryMgr>.Instance.getBoxIndex(info.count);

        RefreshLabel();
        if (Singleton<LotteryMgr>.Instance.LotteryCount < info.count)
        {
            canOpen = true;
            box_effect.SetActive(false);
            redPt.SetActive(false);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCase_icon_" + idx);
        }
        else if (Singleton<LotteryMgr>.Instance.BoxIsDone(info.count))
        {
            canOpen = false;
            box_effect.SetActive(false);
            redPt.SetActive(false);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCaseOpen_icon_" + idx);
        }
        else if (Singleton<LotteryMgr>.Instance.LotteryCount >= info.count && !Singleton<LotteryMgr>.Instance.BoxIsDone(info.count))
        {
            // Reached and not yet claimed is the only state that turns on the effect and the red
            // point.
            canOpen = true;
            box_effect.SetActive(true);
            redPt.SetActive(true);
            UIUtility.Safe_NGUI(ref sprite_box1, "active_luckDrawCase_icon_" + idx);
        }

        UIUtility.Snap_Sprite(sprite_box1,1f);
    }

    public override void OnClick(UnityEngine.GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) { return; }

        // canOpen is false only in the claimed state, so a claimed box forwards no clicks.
        if (obj.Equals(m_gameobj) && OnClickEvent != null && canOpen)
        {
            OnClickEvent(this);
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        // This reads info, so Refresh must have set it first.
        UIUtility.Safe_NGUI(ref box_title, StrUtil.GetText("每日{0}次", info.count));
    }
}
