using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Canceled = 4,
        Ended = 3,
        Moved = 1,
    }
}
