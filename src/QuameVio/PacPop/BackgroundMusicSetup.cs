using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class BackgroundMusicSetup : MonoBehaviour
    {
        public void PlayBonusModeMusic()
        {
            throw new System.NotImplementedException();
        }
        public void SetupLevel(int levelIndex, bool isChallengeModeLevel)
        {
            throw new System.NotImplementedException();
        }
    }
}
