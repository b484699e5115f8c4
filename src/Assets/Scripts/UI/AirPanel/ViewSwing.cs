// Whether the home camera may be swung by dragging (panels turn it back on when they leave the view free).
public class ViewSwing : Singleton<ViewSwing>
{
    public bool canConctrol;
}
