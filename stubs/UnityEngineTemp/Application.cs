using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Application
    {
        public static ThreadPriority backgroundLoadingPriority { get; set; }
    }
}
