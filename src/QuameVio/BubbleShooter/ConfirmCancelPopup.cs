/*
 * Hooks the confirm and close buttons only while the popup is enabled. Listeners are added after
 * the base OnEnable and removed before the base OnDisable, and a null button is skipped.
 * Re-enabling therefore never stacks duplicate listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Popup with a confirm and a close button; both hide it unless a subclass does otherwise.
	/// </summary>
	public class ConfirmCancelPopup : AnimatorPopup
	{
		[SerializeField]
		protected Button m_confirmButton;

		[SerializeField]
		protected Button m_closeButton;

		protected override void OnEnable()
		{
			base.OnEnable();

			if (m_confirmButton != null)
			{
				m_confirmButton.onClick.AddListener(OnConfirmClicked);
			}
			if (m_closeButton != null)
			{
				m_closeButton.onClick.AddListener(OnCloseClicked);
			}
		}

		protected override void OnDisable()
		{
			if (m_confirmButton != null)
			{
				m_confirmButton.onClick.RemoveListener(OnConfirmClicked);
			}
			if (m_closeButton != null)
			{
				m_closeButton.onClick.RemoveListener(OnCloseClicked);
			}

			base.OnDisable();
		}

		/// <summary>
		/// Subclasses override these two handlers to change what a button does beyond hiding.
		/// </summary>
		protected virtual void OnCloseClicked()
		{
			isOn = false;
		}

		protected virtual void OnConfirmClicked()
		{
			isOn = false;
		}
	}
}
