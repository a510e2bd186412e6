using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using Utils;

namespace QuameVio.ServerService
{
    public interface IAutoInitService
    {
    }
}
