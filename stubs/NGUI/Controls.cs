// Stand-in for NGUI's input controls (UIInput, UIToggle, UIProgressBar, UISlider, UIScrollBar, UIPopupList): values the code and the player set, with onChange lists fired on change.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int characterLimit;
    UILabel mLabel;
    string mValue = "";
    string mDefaultText = "";

    /// <summary>
    /// The label is looked up among the children, inactive ones included, and then kept; in NGUI it
    /// is a field set on the component itself.
    /// </summary>
    public UILabel label
    {
        get
        {
            if (mLabel == null)
            {
                mLabel = GetComponentInChildren<UILabel>(true);
            }
            return mLabel;
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            if (characterLimit > 0 && value.Length > characterLimit)
            {
                value = value.Substring(0, characterLimit);
            }
            if (value != mValue)
            {
                mValue = value;
                UpdateLabel();
                EventDelegate.Execute(onChange);
            }
        }
    }

    // The label shows the value, or the default text while the value is empty.
    void UpdateLabel()
    {
        if (label != null)
        {
            label.text = mValue == "" ? mDefaultText : mValue;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;

    // Turning one toggle of a group on turns the group's others off.
    public bool value
    {
        get { return mValue; }
        set
        {
            if (value == mValue)
            {
                return;
            }
            mValue = value;
            if (value && group != 0)
            {
                foreach (UIToggle t in list.ToArray())
                {
                    if (t != this && t.group == group)
                    {
                        t.value = false;
                    }
                }
            }
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        value = group != 0 || !value;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public void Set(float val, bool notify)
    {
        val = Mathf.Clamp01(val);
        if (val == mValue)
        {
            return;
        }
        mValue = val;
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// This scroll bar adds nothing to the slider, so it has no bar size, unlike NGUI's UIScrollBar,
/// which has one.
/// </summary>
public class UIScrollBar : UISlider
{
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();

    public void AddItem(string text)
    {
        items.Add(text);
    }
}
