using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacPopLevelData : PlaceholderLevelData
    {
        /// <summary>
        /// A win of this level leads into the bonus round.
        /// </summary>
        public bool BonusModeEnabled { get; set; }
        public string BigBossRotation3 { get; set; }
        public string BigBossRotation4 { get; set; }
        public int BigBossRotationHowMuch3 { get; set; }
        public int BigBossRotationHowMuch4 { get; set; }
        public int BigBossRotationHowOften3 { get; set; }
        public int BigBossRotationHowOften4 { get; set; }
        public string InGameBooster1 { get; set; }
        public string InGameBooster2 { get; set; }
        public string InGameBooster3 { get; set; }
        public int MedBossRotationHowMuch2 { get; set; }
        public int MedBossRotationHowMuch3 { get; set; }
        public int MedBossRotationHowMuch4 { get; set; }
        public int MedBossRotationHowOften2 { get; set; }
        public int MedBossRotationHowOften3 { get; set; }
        public int MedBossRotationHowOften4 { get; set; }
        public string MediumBossRotation2 { get; set; }
        public string MediumBossRotation3 { get; set; }
        public string MediumBossRotation4 { get; set; }
        public int SegmentBubbleAdditions { get; set; }
        public string SmallBossRotation1 { get; set; }
        public string SmallBossRotation2 { get; set; }
        public string SmallBossRotation3 { get; set; }
        public string SmallBossRotation4 { get; set; }
        public int SmallBossRotationHowMuch1 { get; set; }
        public int SmallBossRotationHowMuch2 { get; set; }
        public int SmallBossRotationHowMuch3 { get; set; }
        public int SmallBossRotationHowMuch4 { get; set; }
        public int SmallBossRotationHowOften1 { get; set; }
        public int SmallBossRotationHowOften2 { get; set; }
        public int SmallBossRotationHowOften3 { get; set; }
        public int SmallBossRotationHowOften4 { get; set; }
        public float SuperChompMatchCount { get; set; }
        public string SuperType { get; set; }
    }
}
