using System;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// An effect an Animator state plays once: kept hidden (its renderers off) until the state is
	/// entered, when it shows and raises StartEvent, and hidden again when the state is left,
	/// raising EndEvent.
	/// </summary>
	public class AnimatorOneShotAnimation : MonoBehaviour
	{
		public event Action<AnimatorOneShotAnimation> StartEvent;
		public event Action<AnimatorOneShotAnimation> EndEvent;

		private bool m_hidden;

		public bool hidden
		{
			get { return m_hidden; }
			set
			{
				m_hidden = value;
				foreach (Renderer art in GetComponentsInChildren<Renderer>(true))
				{
					art.enabled = !m_hidden;
				}
			}
		}

		public void DispatchStartEvent()
		{
			hidden = false;
			if (StartEvent != null)
			{
				StartEvent(this);
			}
		}

		public void DispatchEndEvent()
		{
			hidden = true;
			if (EndEvent != null)
			{
				EndEvent(this);
			}
		}
	}
}
