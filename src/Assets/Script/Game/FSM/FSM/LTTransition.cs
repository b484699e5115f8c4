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

		// true once the transition has finished (at once when nothing is bound)
		public bool TransitionCallback()
		{
			return OnTransition == null || OnTransition();
		}
	}
}
