/*
 * States expose their outgoing transitions and enter, exit and update hooks. Transitions name a
 * target and give a start check and a finish check.
 */
using System.Collections.Generic;

namespace FSM
{
	public interface IState
	{
		List<ITransition> Transitions { get; }
		void EnterCallback(IState pre);
		void ExitCallback(IState next);
		void UpdateCallback(float deltaTime);
	}

	public interface IStateMachine
	{
	}

	public interface ITransition
	{
		IState To { get; }
		bool ShouldBegin();
		bool TransitionCallback();
	}
}
