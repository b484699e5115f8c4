#region Header
/**
 * PropertyMetadata.cs
 *   Stores information about JSON object properties for use by
 *   JsonMapper.
 **/
#endregion


using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
