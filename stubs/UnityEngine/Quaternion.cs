// Stand-in for the Unity engine: Quaternion (identity only: the game places objects unrotated).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
