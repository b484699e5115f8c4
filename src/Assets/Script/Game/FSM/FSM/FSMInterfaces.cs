using System.Collections.Generic;

namespace FSM
{
	public interface IState
	{
		IStateMachine Parent { get; set; }
		List<ITransition> Transitions { get; }
		void EnterCallback(IState pre);
		void ExitCallback(IState next);
		void UpdateCallback(float deltaTime);
	}

	public interface IStateMachine
	{
		IState CurrentState { get; }
	}

	public interface ITransition
	{
		IState From { get; }
		IState To { get; }
		bool ShouldBegin();
		bool TransitionCallback();
	}
}
