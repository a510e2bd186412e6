using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime { get; set; }
        public static int frameCount { get; set; }
        public static float realtimeSinceStartup { get; set; }
        public static float time { get; set; }
        public static float timeScale { get; set; }
    }
}
