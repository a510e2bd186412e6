using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacAttackController
    {
        public void InitializePacAttack(FoodBubbleShooter foodBubbleShooter)
        {
            throw new System.NotImplementedException();
        }
        public bool IsPacAttackEnabled { get; set; }
        public bool IsPacAttackOver { get; set; }
        public bool IsPacAttackStarted { get; set; }
    }
}
