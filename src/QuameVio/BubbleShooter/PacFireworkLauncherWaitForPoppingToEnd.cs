/*
 * PlayMaker action that waits until the pac firework launcher reports no bubbles popping. It
 * checks on entry and on each update, then sends finishEvent or finishes.
 */
using HutongGames.PlayMaker;
using QuameVio.PacPop;
using UnityEngine;

namespace QuameVio.BubbleShooter {

	[ActionCategory ("Bubble Shooter")]
	public class PacFireworkLauncherWaitForPoppingToEnd : PacBubbleShooterAction {

		public FsmEvent finishEvent;

		/// <summary>
		/// Set in OnEnter by an as-cast of the shooter's firework launcher, then polled by
		/// OnUpdate.
		/// </summary>
		PacBubbleFireworkLauncher m_pacFireworkLauncher;

		public override void OnEnter ()
		{
			base.OnEnter ();

			m_pacFireworkLauncher = pacBubbleShooter.bubbleFireworkLauncher as PacBubbleFireworkLauncher;
			if (!m_pacFireworkLauncher.areBubblesPopping) {
				Fin ();
			}
		}

		public override void OnUpdate ()
		{
			base.OnUpdate ();

			if (m_pacFireworkLauncher != null && !m_pacFireworkLauncher.areBubblesPopping) {
				Fin ();
			}

		}

		void Fin ()
		{
			if (finishEvent != null)
				Fsm.Event (finishEvent);
			else
				Finish ();
		}
	}
}
