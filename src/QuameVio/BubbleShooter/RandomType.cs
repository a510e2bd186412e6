using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.BubbleShooter
{
    public enum RandomType
    {
        r1,
        r10,
        r11,
        r12,
        r13,
        r14,
        r15,
        r2,
        r3,
        r4,
        r5,
        r6,
        r7,
        r8,
        r9,
    }
}
