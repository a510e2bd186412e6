using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class GameplayHUDPacAttack : MonoBehaviour
    {
        public void Init(int score)
        {
            throw new System.NotImplementedException();
        }
        public void UpdatePacman(int waveCount, float progress)
        {
            throw new System.NotImplementedException();
        }
        public void UpdateScore(int score)
        {
            throw new System.NotImplementedException();
        }
    }
}
