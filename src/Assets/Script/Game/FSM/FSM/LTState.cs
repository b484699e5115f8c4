/*
 * Represents one state of a finite state machine whose behavior comes entirely from subscribed
 * event handlers. EnterCallback, ExitCallback and the three update callbacks each raise their
 * matching event. The state also tracks how long it has been active and keeps a list of outgoing
 * transitions that contains no nulls or duplicates.
 */
using System.Collections.Generic;

namespace FSM
{
	public class LTState : IState {

		public event LTDelegateIState	OnEnter;
		public event LTDelegateIState	OnExit;
		public event LTDelegateIFloat	OnUpdate;
		public event LTDelegateIFloat	OnLateUpdate;	
		public event LTDelegate 		OnFixedUpdate;

		private IStateMachine m_parent;

		/// <summary>
		/// Seconds accumulated from the deltaTime values passed to UpdateCallback, reset to zero on
		/// enter and on exit.
		/// </summary>
		private float m_timer;

		private List<ITransition> m_lstTransition;

		public IStateMachine Parent {
			get{ return m_parent; }
			set { m_parent = value; }
		}

		public float Timer{ get { return m_timer; } }

		/// <summary>
		/// Returns the list itself rather than a copy, so edits made through it skip the null and
		/// duplicate checks of AddTransition.
		/// </summary>
		public List<ITransition> Transitions{ get { return m_lstTransition; } }

        public LTState()
		{
			m_lstTransition = new List<ITransition>();		
		}

		public void AddTransition(ITransition transition)
		{
			// Contains uses the transition's equality, so adding an equal transition a second time
			// is silently ignored.
			if (transition != null && !m_lstTransition.Contains (transition))
				m_lstTransition.Add (transition);
		}

		public void RemoveTransition(ITransition transition)
		{
			if (transition != null && m_lstTransition.Contains (transition))
				m_lstTransition.Remove (transition);
		}

		public void EnterCallback(IState pre)
		{
			if (OnEnter != null)
				OnEnter (pre);
			// The reset comes after the handlers, so OnEnter handlers still see the previous Timer
			// value.
			m_timer = 0;
		}

		public void ExitCallback(IState next)
		{
			if (OnExit != null)
				OnExit (next);
			m_timer = 0;
		}

		public virtual void UpdateCallback(float deltaTime)
		{
			// The timer advances before OnUpdate runs, so handlers see a Timer that already
			// includes this frame.
			m_timer += deltaTime;

			if (OnUpdate != null)
				OnUpdate (deltaTime);
		}

		public virtual void LateUpdateCallback(float deltaTime)
		{
			if (OnLateUpdate != null)
				OnLateUpdate (deltaTime);
		}

		public virtual void FixedUpdateCallback()
		{
			if (OnFixedUpdate != null)
				OnFixedUpdate ();
		}
	}
}
