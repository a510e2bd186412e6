using System.Collections;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The shooter the PlayMaker state machine's bubble-shooter actions drive (they reach it through
	/// BubbleShooterAction); it plays its turns as BubbleShooter does, but its win is run by the FSM
	/// on its object (prefab data): at the turn the game is won it hands the FSM its WIN event. The
	/// FSM plays the level's bonus round first when it has one (play then goes on while the FSM
	/// waits in its "Check Win" state), pops what is left and starts the win sequence. Without an
	/// FSM the win sequence runs at once.
	/// </summary>
	public class PlaymakerBubbleShooter : BubbleShooter
	{
		public const string WIN_EVENT = "WIN";
		public const string PLAY_ON_STATE = "Check Win";

		private bool m_isWinSequenceOver;

		protected override bool IsPlayingOn()
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			return fsm != null && fsm.Fsm.ActiveStateName == PLAY_ON_STATE;
		}

		protected override IEnumerator GameWonTurnEnd()
		{
			PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
			if (fsm == null)
			{
				yield return StartCoroutine(WinSequence());
				yield break;
			}

			fsm.Fsm.Event(WIN_EVENT);
			while (!m_isWinSequenceOver && fsm.Fsm.ActiveStateName != PLAY_ON_STATE)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Started by the FSM's win action or by the turn flow; GameWonEvent follows it.
		/// </summary>
		protected override IEnumerator WinSequence()
		{
			yield return StartCoroutine(base.WinSequence());
			m_isWinSequenceOver = true;
			DispatchGameWonEvent();
		}
	}
}
