/// <summary>
/// Has no other members; it only nests two parameterless, void-returning delegate types.
/// </summary>
public class OnMapInitOperate
{
    public delegate void OnMapInitOperateDelegate();
    public delegate void OnLoadPropsFishOperateDelegate();
}
