using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        Normal = 2,
    }
}
