/*
 * Base for resource collect tags. It holds the full and not-full backgrounds, the full text and
 * the collect button. Binding hides the arrow and sends button clicks to OnClickCall, and
 * unbinding clears the handler.
 */
using UnityEngine;

public class GetResTag : UITag {
    public GameObject FullBg;       // 背景底色 存储槽满了
    public GameObject NoFullBg;     // 背景底色 存储槽没满
    public GameObject FullWord;     // 满了提示文字
    public UILabel FullText;        // 满了的文字提示
    public GameObject GetBtn;       // 收取按钮
    public GameObject Arrow;        // 箭头

    public System.Action OnClickCall;
    public override bool BindUIEventListeners()
    {
        // The arrow is hidden on every bind call, before the base check.
        Arrow.SetActive(false);
        if (!base.BindUIEventListeners())
            return false;

        // Assigning with = replaces any earlier handler, so repeated binds do not stack calls.
        UIEventListener.Get(GetBtn).onClick = OnGetBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        UIEventListener.Get(GetBtn).onClick = null;
    }

    void OnGetBtn(GameObject go)
    {
        if(OnClickCall != null)
        {
            OnClickCall();
        }
    }

}
