#region Header
/**
 * ImporterFunc.cs
 *   Delegate definition for data importers. Used internally.
 **/
#endregion


using System;


namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
