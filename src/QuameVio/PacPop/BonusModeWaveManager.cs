using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class BonusModeWaveManager : MonoBehaviour
    {
        public event Action<int, bool> OnWaveEnd;
        public event Action<int> OnWaveStart;
        public void ResetComboCounter()
        {
            throw new System.NotImplementedException();
        }
        public BonusModeWave[] Waves { get; set; }
    }
}
