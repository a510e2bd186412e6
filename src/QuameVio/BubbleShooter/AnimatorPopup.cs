using System;
using System.Collections;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Popup whose Animator plays the intro while its "isOn" parameter is true and the outro when
	/// it turns false. The popup's object is shown for the intro and hidden after the outro.
	/// </summary>
	public class AnimatorPopup : MonoBehaviour, IPopup
	{
		private const string IS_ON_PARAMETER = "isOn";

		public event Action<IPopup> IntroEndEvent;
		public event Action<IPopup> OutroEndEvent;

		[SerializeField]
		protected float m_introDuration = 0.3f;
		[SerializeField]
		protected float m_outroDuration = 0.3f;

		private bool m_isOn;
		private IEnumerator m_transition;

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				m_isOn = value;
				gameObject.SetActive(true);
				animator.SetBool(IS_ON_PARAMETER, m_isOn);

				if (m_transition != null)
				{
					StopCoroutine(m_transition);
				}
				m_transition = m_isOn ? PlayIntro() : PlayOutro();
				StartCoroutine(m_transition);
			}
		}

		private Animator animator
		{
			get { return GetComponent<Animator>(); }
		}

		/// <summary>
		/// An Animator forgets its parameters while disabled, so the state is given back here.
		/// </summary>
		protected virtual void OnEnable()
		{
			animator.SetBool(IS_ON_PARAMETER, m_isOn);
		}

		/// <summary>
		/// Disabling stops a running intro or outro; it does not end.
		/// </summary>
		protected virtual void OnDisable()
		{
			m_transition = null;
		}

		private IEnumerator PlayIntro()
		{
			OnIntroStart();
			yield return new WaitForSeconds(m_introDuration);
			m_transition = null;
			OnIntroEnd();
		}

		private IEnumerator PlayOutro()
		{
			OnOutroStart();
			yield return new WaitForSeconds(m_outroDuration);
			m_transition = null;
			OnOutroEnd();
			gameObject.SetActive(false);
		}

		protected virtual void OnIntroStart()
		{
		}

		protected virtual void OnIntroEnd()
		{
			if (IntroEndEvent != null)
			{
				IntroEndEvent(this);
			}
		}

		protected virtual void OnOutroStart()
		{
		}

		protected virtual void OnOutroEnd()
		{
			if (OutroEndEvent != null)
			{
				OutroEndEvent(this);
			}
		}
	}
}
