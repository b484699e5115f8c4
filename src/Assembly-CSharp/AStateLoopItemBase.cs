/*
 * Base for list items with a selected look: setObj finds the UIActive_LevelSelect child and starts
 * it off, Select and NoSelect switch it, and a click runs base handling then selects.
 */
using UnityEngine;

public abstract class AStateLoopItemBase : AItemBase
{
    public int index;

    public UIActiveObj UIActive_LevelSelect;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        UIActive_LevelSelect = UIUtility.GetComponent<UIActiveObj>(Trans, "UIActive_LevelSelect");
        SetState(false);
    }

    public virtual void Select()
    {
        SetState(true);
    }

    public virtual void NoSelect()
    {
        SetState(false);
    }

    public void SetState(bool state)
    {
        if (state)
        {
            if (UIActive_LevelSelect != null)
               UIActive_LevelSelect.value = true;
        }
        else
        {
            if (UIActive_LevelSelect != null)
                UIActive_LevelSelect.value = false;
        }
    }
    
    /// <summary>
    /// Declared with new, so this hides the base OnClick; a call made through an AItemBase
    /// reference runs the base version and skips Select.
    /// </summary>
    public new virtual void OnClick(GameObject go)
    {
        base.OnClick(go);
        Select();
    }
}
