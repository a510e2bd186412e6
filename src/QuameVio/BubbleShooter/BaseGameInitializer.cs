using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// Scene bootstrap of the gameplay scene. Whoever loads the scene (the map, the level editor)
    /// first sets the level configuration; at Start the initializer builds a test game when the
    /// configuration asks for one and the real game otherwise.
    /// </summary>
    public abstract class BaseGameInitializer : MonoBehaviour
    {
        public const string levelIndexKey = "levelIndex";
        public const string levelFileNameKey = "levelFileName";
        public const string isTestGameKey = "isTestGame";

        // Static so that it outlives the scene that set it.
        private static Dictionary<string, object> s_levelConfiguration = new Dictionary<string, object>();

        public static void SetLevelConfiguration(string key, object value)
        {
            s_levelConfiguration[key] = value;
        }

        public static void ClearLevelConfiguration()
        {
            s_levelConfiguration.Clear();
        }

        /// <summary>
        /// The value set for key, or defaultValue when none (or one of another type) was set.
        /// </summary>
        protected T GetLevelConfiguration<T>(string key, T defaultValue)
        {
            object value;
            if (s_levelConfiguration.TryGetValue(key, out value) && value is T)
            {
                return (T)value;
            }
            return defaultValue;
        }

        protected virtual void Start()
        {
            if (GetLevelConfiguration(isTestGameKey, false))
            {
                InitalizeTestGame();
            }
            else
            {
                InitializeGame();
            }
        }

        protected abstract void InitializeGame();

        protected abstract void InitalizeTestGame();
    }
}
