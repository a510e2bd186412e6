/*
 * Spawns message popups as children of this object and counts the ones that are open. The dim
 * object stays on while that count is above zero. Each popup reports its close through
 * ClosedEvent, where the service unsubscribes and lowers the count. A null dim object is skipped.
 */
using System;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// Opens the gameplay popups under its own transform and dims the game behind them while one
    /// is open.
    /// </summary>
    public class PopupService : MonoBehaviour
    {
        [SerializeField] private MessagePopup m_messagePopupPrefab;
        [SerializeField] private GameObject m_backgroundDim;

        private int m_openPopups;

        public GameObject backgroundDim
        {
            get { return m_backgroundDim; }
            set { m_backgroundDim = value; }
        }

        public MessagePopup ShowMessage(string message, string yesLabel, Action yesAction, string noLabel = null, Action noAction = null)
        {
            MessagePopup popup = Instantiate(m_messagePopupPrefab);
            popup.transform.SetParent(transform);
            popup.ClosedEvent += OnPopupClosed;
            popup.Show(message, yesLabel, yesAction, noLabel, noAction);
            Debug.Log("popup: " + message);

            m_openPopups++;
            SetDim(true);
            return popup;
        }

        private void OnPopupClosed(MessagePopup popup)
        {
            popup.ClosedEvent -= OnPopupClosed;
            m_openPopups--;
            // Example: with two popups open, the first close brings the count to 1 and the dim
            // stays on; the second close brings it to 0 and the dim turns off.
            SetDim(m_openPopups > 0);
        }

        private void SetDim(bool dim)
        {
            if (m_backgroundDim != null)
            {
                m_backgroundDim.SetActive(dim);
            }
        }
    }
}
