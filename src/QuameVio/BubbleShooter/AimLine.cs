using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public class AimLine : MonoBehaviour
    {
        public void Clear()
        {
            throw new System.NotImplementedException();
        }
        public void SetColorMask(BubbleColorMask colorMask)
        {
            throw new System.NotImplementedException();
        }
        public void SetWorldSpacePoints(Vector2[] points)
        {
            throw new System.NotImplementedException();
        }
    }
}
