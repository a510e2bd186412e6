/*
 * Forwards messages and warnings to Unity's Debug.Log and Debug.LogWarning.
 */
using UnityEngine;

namespace QuameVio
{
    public static class QuameVioLogger
    {
        public static void Log(string message)
        {
            Debug.Log(message);
        }
        public static void LogWarning(string message)
        {
            Debug.LogWarning(message);
        }
    }
}
