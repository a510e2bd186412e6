using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance { get; set; }
    public bool IsSoundEffectPlaying(int soundEffectId)
    {
        throw new System.NotImplementedException();
    }
    public void PauseBkgMusic(bool pause)
    {
        throw new System.NotImplementedException();
    }
    public int PlaySoundEffect(AudioClip clip)
    {
        throw new System.NotImplementedException();
    }
    public void StopSoundEffect(int soundEffectId)
    {
        throw new System.NotImplementedException();
    }
}
