#region Header
/**
 * ExporterFunc.cs
 *   Delegate definition for data exporters. Used internally.
 **/
#endregion


using System;


namespace LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
