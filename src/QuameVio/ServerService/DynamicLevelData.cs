using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using Utils;

namespace QuameVio.ServerService
{
    public class DynamicLevelData
    {
        public int BubbleCount { get; set; }
        public int BubbleSegmentAddition { get; set; }
        public int Star1Value { get; set; }
        public int Star2Value { get; set; }
        public int Star3Value { get; set; }
        public float SuperFillRate { get; set; }
        public string SuperType { get; set; }
    }
}
