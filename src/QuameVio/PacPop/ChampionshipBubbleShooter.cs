using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class ChampionshipBubbleShooter : FoodBubbleShooter
    {
        public bool IsSegmentClear()
        {
            throw new System.NotImplementedException();
        }
        public void LoadNextSegment()
        {
            throw new System.NotImplementedException();
        }
        protected virtual IEnumerator NextSegmentSequence()
        {
            throw new System.NotImplementedException();
        }
    }
}
