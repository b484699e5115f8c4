/*
 * Pairs a Lua function with its owner; Equals compares both with ==, and Invoke passes the owner
 * as the first argument.
 */
using LuaInterface;

public class LuaCallbackInfo
{
    public object Owner;
    public LuaFunction Callback;

    public bool Equals(object owner, LuaFunction callback)
    {
        return Owner == owner && Callback == callback;
    }

    public void Invoke(BaseEvent evt)
    {
        Callback.Call(Owner, evt);
    }

    public void Invoke()
    {
        Callback.Call(Owner);
    }
}
