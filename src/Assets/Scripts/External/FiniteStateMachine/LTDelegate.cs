/*
 * Delegate signatures for the FSM namespace: plain actions, state callbacks, per-frame deltas, and
 * boolean transition tests.
 */
namespace FSM
{
    public delegate void LTDelegate();
    public delegate void LTDelegateIState(IState state);
    public delegate void LTDelegateIFloat(float deltaTime);
    public delegate bool LTTransitionDelegat();
}
