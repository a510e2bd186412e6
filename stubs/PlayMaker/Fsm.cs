// Stand-in for PlayMaker's finite state machine: named states holding actions, transitions on events by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		private class State
		{
			public string name;
			public List<FsmStateAction> actions = new List<FsmStateAction>();
			public Dictionary<string, string> transitions = new Dictionary<string, string>();
		}

		private Dictionary<string, State> m_states = new Dictionary<string, State>();
		private State m_activeState;
		private string m_startState;
		// Counts state entries, so a loop over a state's actions stops once one of them has left the state.
		private int m_entryCount;

		public GameObject Owner { get; set; }

		public string ActiveStateName
		{
			get { return m_activeState != null ? m_activeState.name : null; }
		}

		public void AddState(string name, params FsmStateAction[] actions)
		{
			var state = new State { name = name };
			m_states[name] = state;
			foreach (var action in actions)
				AddAction(name, action);
		}

		public void AddAction(string stateName, FsmStateAction action)
		{
			action.Fsm = this;
			m_states[stateName].actions.Add(action);
		}

		public void AddTransition(string stateName, string eventName, string toState)
		{
			m_states[stateName].transitions[eventName] = toState;
		}

		public void SetStartState(string stateName)
		{
			m_startState = stateName;
		}

		public void Start()
		{
			if (m_startState != null)
				EnterState(m_states[m_startState]);
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
				Event(fsmEvent.Name);
		}

		public void Event(string eventName)
		{
			string target;
			if (m_activeState != null && m_activeState.transitions.TryGetValue(eventName, out target))
				EnterState(m_states[target]);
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
