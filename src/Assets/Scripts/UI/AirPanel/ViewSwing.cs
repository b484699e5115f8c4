/// <summary>
/// A singleton that holds one flag, canConctrol, for other code to read.
/// </summary>
public class ViewSwing : Singleton<ViewSwing>
{
    public bool canConctrol;
}
