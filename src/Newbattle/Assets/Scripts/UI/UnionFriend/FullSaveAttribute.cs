using System;

// Marker the union log page and its chat items carry; nothing reads it.
[AttributeUsage(AttributeTargets.Class)]
public class FullSaveAttribute : Attribute
{
}
