using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// The game's sound effects, looked up by clip name.
    /// </summary>
    public class AudioDatabase : ScriptableObject
    {
        [SerializeField] private List<AudioClip> m_clips = new List<AudioClip>();

        /// <summary>
        /// The clip of that name, or null (with a warning) when there is none.
        /// </summary>
        public AudioClip GetAudioClip(string name)
        {
            AudioClip clip = m_clips.Find(c => c.name == name);
            if (clip == null)
            {
                Debug.LogWarning("AudioDatabase: no clip named " + name);
            }
            return clip;
        }
    }
}
