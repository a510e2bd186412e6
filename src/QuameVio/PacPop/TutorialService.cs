using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class TutorialService : MonoBehaviour
    {
        public void Init(ActualGame game, SaveService saveService)
        {
            throw new System.NotImplementedException();
        }
    }
}
