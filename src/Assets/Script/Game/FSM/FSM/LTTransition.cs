/*
 * Transition to a target state, driven by two events. With no OnCheck handler it never starts;
 * with no OnTransition handler it finishes at once.
 */
namespace FSM
{
	public class LTTransition : ITransition
	{
		public event LTTransitionDelegat OnCheck;
		public event LTTransitionDelegat OnTransition;

		public IState To { get; private set; }

		public LTTransition(IState from, IState to)
		{
			To = to;
		}

		public bool ShouldBegin()
		{
			return OnCheck != null && OnCheck();
		}

		//过渡是否结束(未绑定时立即结束)
		public bool TransitionCallback()
		{
			return OnTransition == null || OnTransition();
		}
	}
}
