/*
 * Runs one current state. Each update first advances a pending transition; otherwise it starts the
 * first transition whose ShouldBegin is true; otherwise it updates the current state.
 */
using System.Collections.Generic;

namespace FSM
{
	public class LTStateMachine : LTState, IStateMachine
	{
		private List<IState> m_states = new List<IState>();
		private ITransition m_transition;

		public IState CurrentState { get; private set; }

		public LTStateMachine(IState defaultState)
		{
			AddState(defaultState);
			CurrentState = defaultState;
		}

		public void AddState(IState state)
		{
			if (!m_states.Contains(state))
			{
				m_states.Add(state);
			}
		}

		public override void UpdateCallback(float deltaTime)
		{
			base.UpdateCallback(deltaTime);
			// TransitionCallback is polled on each update until it returns true. Then the old
			// state exits, the target becomes current, and it enters with the previous state.
			if (m_transition != null)
			{
				if (m_transition.TransitionCallback())
				{
					CurrentState.ExitCallback(m_transition.To);
					IState pre = CurrentState;
					CurrentState = m_transition.To;
					m_transition = null;
					CurrentState.EnterCallback(pre);
				}
				return;
			}
			foreach (ITransition t in CurrentState.Transitions)
			{
				if (t.ShouldBegin())
				{
					m_transition = t;
					return;
				}
			}
			CurrentState.UpdateCallback(deltaTime);
		}
	}
}
