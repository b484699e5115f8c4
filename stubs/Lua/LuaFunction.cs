// Stand-in for the ToLua runtime's LuaFunction: no Lua runs here, so there is nothing a call could run.
using System;

namespace LuaInterface
{
    public class LuaFunction
    {
        public void Call(params object[] args)
        {
            throw new NotSupportedException("no Lua runtime");
        }
    }
}
