// Stand-in for PlayMaker's state action: entered with its state, updated each frame until finished.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; set; }

		public bool Finished { get; set; }

		internal FsmStateAction Copy()
		{
			return (FsmStateAction)MemberwiseClone();
		}

		public void Finish()
		{
			Finished = true;
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}
	}
}
