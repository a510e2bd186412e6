using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class BaseWorldMap : MonoBehaviour
    {
        public void Init()
        {
            throw new System.NotImplementedException();
        }
    }
}
