// Stands in for the SmoothMoves bone-animation plug-in: a clip "plays" for its length (clipLength,
// the same for every clip) on scaled time; nothing is drawn.
using System;
using UnityEngine;

namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class BoneAnimation : MonoBehaviour
    {
        public float clipLength = 1f;

        private string m_clipName;
        private float m_endTime = -1f;
        private UserTriggerDelegate m_userTriggerDelegate;

        public string clipName
        {
            get { return m_clipName; }
        }

        public bool isPlaying
        {
            get { return Time.time < m_endTime; }
        }

        public bool Play()
        {
            return Play(m_clipName);
        }

        public bool Play(string animationName)
        {
            m_clipName = animationName;
            m_endTime = Time.time + clipLength;
            return true;
        }

        public void CrossFade(string animationName)
        {
            Play(animationName);
        }

        public void Stop()
        {
            m_endTime = -1f;
        }

        public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate)
        {
            m_userTriggerDelegate += triggerDelegate;
        }

        public void SwapMaterial(Material originalMaterial, Material newMaterial)
        {
        }
    }
}
