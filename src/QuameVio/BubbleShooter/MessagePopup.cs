/*
 * Fills the popup's message and button labels, hooks up its buttons, and on a click closes the
 * popup before it runs the chosen action. Show must run first, because it stores the actions and
 * adds the click listeners that Close later removes. Close hides and destroys the popup and raises
 * ClosedEvent so the owner can update its count. Only after that does it call the action, so the
 * action always runs after the popup is gone from view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A popup with a message and one or two buttons; a click closes it and then runs the
    /// button's action.
    /// </summary>
    public class MessagePopup : MonoBehaviour
    {
        [SerializeField] private Text m_messageLabel;
        [SerializeField] private Button m_yesButton;
        [SerializeField] private Text m_yesLabel;
        [SerializeField] private Button m_noButton;
        [SerializeField] private Text m_noLabel;

        private Action m_yesAction;
        private Action m_noAction;

        public event Action<MessagePopup> ClosedEvent;

        /// <summary>
        /// Without a noLabel the second button is hidden.
        /// </summary>
        public void Show(string message, string yesLabel, Action yesAction, string noLabel, Action noAction)
        {
            m_messageLabel.text = message;
            m_yesLabel.text = yesLabel;
            m_yesAction = yesAction;
            m_yesButton.onClick.AddListener(OnYesClicked);

            // A null noLabel hides the second button and leaves its action and listener unset, so
            // only the yes button can close the popup.
            m_noButton.gameObject.SetActive(noLabel != null);
            if (noLabel != null)
            {
                m_noLabel.text = noLabel;
                m_noAction = noAction;
                m_noButton.onClick.AddListener(OnNoClicked);
            }
        }

        private void OnYesClicked()
        {
            Close(m_yesAction);
        }

        private void OnNoClicked()
        {
            Close(m_noAction);
        }

        private void Close(Action action)
        {
            m_yesButton.onClick.RemoveListener(OnYesClicked);
            m_noButton.onClick.RemoveListener(OnNoClicked);
            // Destroy only takes effect after the current frame's update, so the popup is
            // deactivated first to disappear at once.
            gameObject.SetActive(false);
            Destroy(gameObject);
            if (ClosedEvent != null)
            {
                ClosedEvent(this);
            }
            if (action != null)
            {
                action();
            }
        }
    }
}
