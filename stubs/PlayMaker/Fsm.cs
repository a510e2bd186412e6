// Stand-in for PlayMaker's finite state machine: named states holding actions, transitions on events by name.
// The graph is serializable, so an FSM built on a prefab comes with its instances (their actions are copied
// when the owning component wakes).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class Fsm
	{
		[Serializable]
		private class Transition
		{
			public string eventName;
			public string toState;
		}

		[Serializable]
		private class State
		{
			public string name;
			public List<FsmStateAction> actions = new List<FsmStateAction>();
			public List<Transition> transitions = new List<Transition>();
		}

		private List<State> m_states = new List<State>();
		[NonSerialized]
		private State m_activeState;
		private string m_startState;
		// Counts state entries, so a loop over a state's actions stops once one of them has left the state.
		private int m_entryCount;

		[field: NonSerialized]
		public GameObject Owner { get; set; }

		public string ActiveStateName
		{
			get { return m_activeState != null ? m_activeState.name : null; }
		}

		/// <summary>
		/// The owning component woke: the FSM takes its own copies of the actions it was built with.
		/// </summary>
		internal void Bind(GameObject owner)
		{
			Owner = owner;
			foreach (var state in m_states)
			{
				for (int i = 0; i < state.actions.Count; i++)
				{
					state.actions[i] = state.actions[i].Copy();
					state.actions[i].Fsm = this;
				}
			}
		}

		private State FindState(string name)
		{
			return m_states.Find(s => s.name == name);
		}

		public void AddState(string name, params FsmStateAction[] actions)
		{
			var state = new State { name = name };
			m_states.Add(state);
			foreach (var action in actions)
				AddAction(name, action);
		}

		public void AddAction(string stateName, FsmStateAction action)
		{
			action.Fsm = this;
			FindState(stateName).actions.Add(action);
		}

		public void AddTransition(string stateName, string eventName, string toState)
		{
			FindState(stateName).transitions.Add(new Transition { eventName = eventName, toState = toState });
		}

		public void SetStartState(string stateName)
		{
			m_startState = stateName;
		}

		public void Start()
		{
			if (m_startState != null)
				EnterState(FindState(m_startState));
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
				Event(fsmEvent.Name);
		}

		public void Event(string eventName)
		{
			Transition transition = m_activeState != null ? m_activeState.transitions.Find(t => t.eventName == eventName) : null;
			if (transition != null)
				EnterState(FindState(transition.toState));
		}

		public void Update()
		{
			if (m_activeState == null)
				return;
			int entry = m_entryCount;
			foreach (var action in m_activeState.actions)
			{
				if (!action.Finished)
					action.OnUpdate();
				if (entry != m_entryCount)
					return;
			}
			CheckFinished();
		}

		private void EnterState(State state)
		{
			m_activeState = state;
			int entry = ++m_entryCount;
			foreach (var action in state.actions)
			{
				action.Finished = false;
			}
			foreach (var action in state.actions)
			{
				action.OnEnter();
				if (entry != m_entryCount)
					return;
			}
			CheckFinished();
		}

		private void CheckFinished()
		{
			foreach (var action in m_activeState.actions)
			{
				if (!action.Finished)
					return;
			}
			Event(FsmEvent.Finished);
		}
	}
}
