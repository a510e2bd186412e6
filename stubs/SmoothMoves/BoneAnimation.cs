// Stand-in for SmoothMoves' 2D bone animation: named clips of a length, played over time, with user triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

	public class BoneAnimation : MonoBehaviour
	{
		[Serializable]
		private class Clip
		{
			public string name;
			public float length;
			public (float time, string tag)[] triggers;
		}

		private List<Clip> m_clips = new List<Clip>();
		private Clip m_clip;
		private float m_time;
		private UserTriggerDelegate m_userTriggerDelegate;
		private Dictionary<Material, Material> m_materialSwaps = new Dictionary<Material, Material>();

		public bool isPlaying { get; private set; }

		public string clipName
		{
			get { return m_clip != null ? m_clip.name : null; }
		}

		public Dictionary<Material, Material> materialSwaps
		{
			get { return m_materialSwaps; }
		}

		public void AddClip(string animationName, float length, params (float time, string tag)[] triggers)
		{
			m_clips.Add(new Clip { name = animationName, length = length, triggers = triggers });
		}

		/// <summary>
		/// CrossFade here switches to the named clip at once, with no blend, whereas SmoothMoves
		/// fades the new clip in over time and fades the others out.
		/// </summary>
		public void CrossFade(string animationName)
		{
			Play(animationName);
		}

		public bool Play()
		{
			if (m_clip == null && m_clips.Count > 0)
				m_clip = m_clips[0];
			return m_clip != null && Play(m_clip.name);
		}

		public bool Play(string animationName)
		{
			var clip = m_clips.Find(c => c.name == animationName);
			if (clip == null)
				return false;
			m_clip = clip;
			m_time = 0f;
			isPlaying = true;
			return true;
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate)
		{
			m_userTriggerDelegate += triggerDelegate;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void SwapMaterial(Material originalMaterial, Material newMaterial)
		{
			m_materialSwaps[originalMaterial] = newMaterial;
		}

		private void Update()
		{
			if (!isPlaying)
				return;
			var clip = m_clip;
			float from = m_time;
			m_time += Time.deltaTime;
			foreach (var trigger in clip.triggers)
			{
				if (trigger.time >= from && trigger.time < m_time && m_userTriggerDelegate != null)
					m_userTriggerDelegate(new UserTriggerEvent { tag = trigger.tag });
				if (m_clip != clip || m_time == 0f)
					return;
			}
			if (m_time >= clip.length)
				isPlaying = false;
		}
	}
}
