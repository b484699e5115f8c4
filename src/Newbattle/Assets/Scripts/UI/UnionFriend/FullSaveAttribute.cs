/*
 * Marker attribute with no members, allowed only on classes.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class FullSaveAttribute : Attribute
{
}
