using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Audio singleton: plays sound effects by id, keeps them "playing" for the clip's length and
/// pauses or resumes the background music. The output is printed ("sound: clip").
/// </summary>
public class AudioManager : Utils.MBSingleton<AudioManager>
{
    private int m_nextSoundEffectId;
    private Dictionary<int, float> m_soundEffectEndTimes = new Dictionary<int, float>();
    private bool m_bkgMusicPaused;

    public static AudioManager instance
    {
        get { return Get; }
    }

    /// <summary>
    /// Returns the id of the started sound, or -1 for a missing clip (an unassigned sfx field).
    /// </summary>
    public int PlaySoundEffect(AudioClip clip)
    {
        if (clip == null)
        {
            return -1;
        }

        int id = m_nextSoundEffectId++;
        m_soundEffectEndTimes[id] = Time.realtimeSinceStartup + clip.length;
        Debug.Log("sound: " + clip.name);
        return id;
    }

    public bool IsSoundEffectPlaying(int soundEffectId)
    {
        float endTime;
        if (!m_soundEffectEndTimes.TryGetValue(soundEffectId, out endTime))
        {
            return false;
        }
        if (Time.realtimeSinceStartup >= endTime)
        {
            m_soundEffectEndTimes.Remove(soundEffectId);
            return false;
        }
        return true;
    }

    public void StopSoundEffect(int soundEffectId)
    {
        m_soundEffectEndTimes.Remove(soundEffectId);
    }

    public void PlayBkgMusic(string musicName)
    {
        m_bkgMusicPaused = false;
        Debug.Log("music: " + musicName);
    }

    public void PauseBkgMusic(bool pause)
    {
        if (m_bkgMusicPaused == pause)
        {
            return;
        }
        m_bkgMusicPaused = pause;
        Debug.Log(pause ? "music paused" : "music resumed");
    }
}
