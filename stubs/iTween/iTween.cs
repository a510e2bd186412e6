// Stand-in for the iTween tweening plug-in: MoveTo moves a GameObject over time, then sends its oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutBounce,
	}

	private Vector3 m_from;
	private Vector3 m_to;
	private float m_duration;
	private float m_elapsed;
	private EaseType m_easeType;
	private string m_onComplete;
	private GameObject m_onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.m_from = target.transform.position;
		tween.m_to = (Vector3)args["position"];
		tween.m_duration = Vector3.Distance(tween.m_from, tween.m_to) / Convert.ToSingle(args["speed"]);
		// The ease type must be given as a boxed EaseType. iTween also accepts a string and falls
		// back to easeOutExpo when none is given.
		tween.m_easeType = (EaseType)args["easetype"];
		tween.m_onComplete = (string)args["oncomplete"];
		tween.m_onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	private void Update()
	{
		m_elapsed += Time.deltaTime;
		float t = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
		transform.position = m_from + (m_to - m_from) * Ease(t);
		if (t < 1f)
			return;
		Destroy(this);
		if (m_onComplete != null)
			m_onCompleteTarget.SendMessage(m_onComplete);
	}

	private float Ease(float t)
	{
		switch (m_easeType)
		{
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f)
			{
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + .75f;
			}
			if (t < 2.5f / 2.75f)
			{
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + .9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + .984375f;
		default:
			return t;
		}
	}
}
