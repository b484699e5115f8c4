/*
 * Class-only attribute whose constructor takes a panel name string.
 */
using System;

/// <summary>
/// 界面对应的预制体
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class PanelAttribute : Attribute
{
    public PanelAttribute(string name)
    {
    }
}
