// Stand-in for PlayMaker's FSM event: a name, one instance per name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmEvent
	{
		private static Dictionary<string, FsmEvent> s_events = new Dictionary<string, FsmEvent>();

		public string Name { get; private set; }

		public static FsmEvent Finished
		{
			get { return GetFsmEvent("FINISHED"); }
		}

		public static FsmEvent GetFsmEvent(string name)
		{
			FsmEvent fsmEvent;
			if (!s_events.TryGetValue(name, out fsmEvent))
			{
				fsmEvent = new FsmEvent { Name = name };
				s_events[name] = fsmEvent;
			}
			return fsmEvent;
		}
	}
}
