using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// An effect an Animator state plays once: kept hidden (its renderers off) until the state is
	/// entered, when it shows, and hidden again when the state is left.
	/// </summary>
	public class AnimatorOneShotAnimation : MonoBehaviour
	{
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
		}

		public void DispatchEndEvent()
		{
			hidden = true;
		}
	}
}
