using System;

// Names the prefab (a UIPanelName value) a panel class is shown from.
[AttributeUsage(AttributeTargets.Class)]
public class PanelAttribute : Attribute
{
    public PanelAttribute(string name)
    {
    }
}
