// Stand-in for the ToLua runtime's native references: Lua functions a C# object keeps, by name.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    public static class NativeRef
    {
        static readonly ConditionalWeakTable<object, Dictionary<string, LuaFunction>> refs = new ConditionalWeakTable<object, Dictionary<string, LuaFunction>>();

        public static void AddNativeRef(this object target, string name, LuaFunction func)
        {
            refs.GetOrCreateValue(target)[name] = func;
        }

        public static bool ContainsNativeRef(this object target, string name)
        {
            Dictionary<string, LuaFunction> named;
            return refs.TryGetValue(target, out named) && named.ContainsKey(name);
        }
    }
}
