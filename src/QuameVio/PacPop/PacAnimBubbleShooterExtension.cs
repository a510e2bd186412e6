using System;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
    /// <summary>
    /// The shooter's side of the hero's animation: passes the shooter's requests to the hero's
    /// animation controller and picks the reactions to a turn (a match of many bubbles, few
    /// bubbles left).
    /// </summary>
    public class PacAnimBubbleShooterExtension : MonoBehaviour
    {
        [SerializeField] private PacManAnimController m_pacManAnimController;
        [SerializeField] private int m_matchSmallCount = 4;
        [SerializeField] private int m_matchMedCount = 7;
        [SerializeField] private int m_matchLargeCount = 10;
        [SerializeField] private int m_tenLeftCount = 10;

        private PacBubbleLauncher m_pacBubbleLauncher;
        private FoodBubbleShooter m_shooter;

        /// <summary>
        /// Bubbles popped or dropped this turn; EndOfTurnMatchAnimCheck reads and clears it.
        /// </summary>
        public int PacManWowBubbleCount { get; set; }

        public SuperType SuperActiveType
        {
            set { m_pacManAnimController.SuperActiveType = value; }
        }

        public void Init(PacBubbleLauncher pacBubbleLauncher)
        {
            m_pacBubbleLauncher = pacBubbleLauncher;
            PacManWowBubbleCount = 0;
            m_pacBubbleLauncher.BubbleThrownEvent += HandleBubbleThrown;
            m_pacBubbleLauncher.BubbleLandedEvent += HandleBubbleThrowEnded;
            m_pacBubbleLauncher.BubbleStoppedEvent += HandleBubbleThrowEnded;
            m_shooter = GetComponentInParent<FoodBubbleShooter>();
            if (m_shooter != null)
            {
                m_shooter.TutorialBoosterActiveEvent += HandleBoosterClicked;
            }
        }

        private void OnDestroy()
        {
            if (m_pacBubbleLauncher != null)
            {
                m_pacBubbleLauncher.BubbleThrownEvent -= HandleBubbleThrown;
                m_pacBubbleLauncher.BubbleLandedEvent -= HandleBubbleThrowEnded;
                m_pacBubbleLauncher.BubbleStoppedEvent -= HandleBubbleThrowEnded;
            }
            if (m_shooter != null)
            {
                m_shooter.TutorialBoosterActiveEvent -= HandleBoosterClicked;
            }
        }

        /// <summary>
        /// A booster switched on raises the hero's booster pose, held until the throw (switching it
        /// off again sends the shooter back to the idle).
        /// </summary>
        private void HandleBoosterClicked(int boosterType)
        {
            if (m_shooter.InGameBoosterActive(boosterType))
            {
                m_pacManAnimController.SetAnimationState(PacManAnimStates.Booster_Activate);
            }
        }

        private void HandleBubbleThrown(IBubble bubble)
        {
            m_pacManAnimController.BubbleThrownStart();
            PacManAnimStates state = m_pacManAnimController.GetAnimationState();
            if (state == PacManAnimStates.Booster_Activate || state == PacManAnimStates.Booster_Idle)
            {
                m_pacManAnimController.SetAnimationState(PacManAnimStates.Booster_Yaaah);
            }
        }

        private void HandleBubbleThrowEnded(IBubble bubble)
        {
            m_pacManAnimController.BubbleThrownEnded();
        }

        public void Hide(bool hide)
        {
            m_pacManAnimController.Hide(hide);
        }

        public void EnabledPacTimeout(bool enabled)
        {
            m_pacManAnimController.TimeOutActive = enabled;
            m_pacManAnimController.ResetTimeOut();
        }

        public void PlayPacManAnimation(PacManAnimStates state, Action<PacManAnimStates> callbackOnDone)
        {
            m_pacManAnimController.SetAnimationState(state, callbackOnDone);
        }

        public void SuperEndOfTurn()
        {
            m_pacManAnimController.SuperEndOfTurn();
        }

        /// <summary>
        /// The bigger the turn's pops and drops, the bigger the hero's reaction.
        /// </summary>
        public void EndOfTurnMatchAnimCheck()
        {
            if (PacManWowBubbleCount >= m_matchLargeCount)
            {
                PlayOrQueue(PacManAnimStates.Match_Large);
            }
            else if (PacManWowBubbleCount >= m_matchMedCount)
            {
                PlayOrQueue(PacManAnimStates.Match_Med);
            }
            else if (PacManWowBubbleCount >= m_matchSmallCount)
            {
                PlayOrQueue(PacManAnimStates.Match_Small);
            }
            PacManWowBubbleCount = 0;
        }

        /// <summary>
        /// One bubble left and ten or fewer left have their own idles; force also plays the plain
        /// idle when more are left (after bubbles were added).
        /// </summary>
        public void RunPacManAnimationBubblesLeftCheck(int bubblesLeft, bool force)
        {
            PacManAnimStates state = PacManAnimStates.Idle;
            if (bubblesLeft == 1)
            {
                state = PacManAnimStates.Idle_One_Left;
            }
            else if (bubblesLeft > 1 && bubblesLeft <= m_tenLeftCount)
            {
                state = PacManAnimStates.Idle_Ten_Left;
            }

            if (force)
            {
                m_pacManAnimController.SetAnimationState(state);
            }
            else if (state != PacManAnimStates.Idle && m_pacManAnimController.GetAnimationState() != state)
            {
                PlayOrQueue(state);
            }
        }

        /// <summary>
        /// The idles (plain and few-left) never end on their own, so a reaction starts at once from
        /// them and follows the clip playing otherwise.
        /// </summary>
        private void PlayOrQueue(PacManAnimStates state)
        {
            PacManAnimStates current = m_pacManAnimController.GetAnimationState();
            if (current == PacManAnimStates.Idle || current == PacManAnimStates.Idle_Ten_Left || current == PacManAnimStates.Idle_One_Left)
            {
                m_pacManAnimController.SetAnimationState(state);
            }
            else
            {
                m_pacManAnimController.QueueNextAnimationState(state);
            }
        }
    }
}
