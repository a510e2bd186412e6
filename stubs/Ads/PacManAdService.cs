// Stands in for the game's ad service: prints what it is asked.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacManAdService : MonoBehaviour
    {
        public void ShowLevelStartAd()
        {
            Debug.Log("ads: ShowLevelStartAd");
        }
    }
}
