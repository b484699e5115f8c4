/*
 * One upgrade-attribute row: setting type, title, and the current and next values as strings. It
 * is filled only through Create, since the setters are private.
 */
using UnityEngine;

public class AttrInfo
{
    public NumsettingType type { get; private set; }
    public string Title { get; private set; }
    public string FromValue { get; private set; }
    public string ToValue { get; private set; }

    public static AttrInfo Create(NumsettingType type, string title, string fromValue, string toValue)
    {
        return new AttrInfo() { type = type, Title = title, FromValue = fromValue, ToValue = toValue };
    }
}
