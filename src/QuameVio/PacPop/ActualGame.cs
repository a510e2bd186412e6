using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class ActualGame : Game
    {
        public BackgroundMusicSetup bgmSetup { get; set; }
        public void Init(int levelIndex, SaveService saveService, PopupService popupService, Camera uiCamera, Camera gameCamera, TutorialService tutorialService, BackgroundMusicSetup bgmSetup, GameObject bkgDim, bool isChallengeModeLevel)
        {
            throw new System.NotImplementedException();
        }
        public bool IsPaused { get; set; }
        public int levelIndex { get; set; }
        public void ReportAnalyticsForLevelWin()
        {
            throw new System.NotImplementedException();
        }
        public void SetPreGameBoosterBanner()
        {
            throw new System.NotImplementedException();
        }
        public void SetPregameBoosters(bool superActive, bool rainbowActive, bool obstacleActive, bool plusTenActive)
        {
            throw new System.NotImplementedException();
        }
        public void ShowPacAttack(GameObject pacAttackText, AudioClip pacAttackTextSfx)
        {
            throw new System.NotImplementedException();
        }
    }
}
