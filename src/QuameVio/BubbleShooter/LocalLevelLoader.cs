/*
 * Loads level data of any class type by deserializing JSON text with FullInspector's Json.NET
 * serializer, taken either from a Resources text asset or from a file on disk. Both loaders return
 * null for an empty source, and the Resources loader also returns null when the asset is missing.
 */
using System.IO;
using FullInspector;

using UnityEngine;

namespace QuameVio.BubbleShooter
{
    public class LocalLevelLoader
    {
        public static void Save<T>(string fileNameWithExt, T levelData, string saveDirectoryPath, bool isFullPath = false)
        {
        }

        public static T LoadFromResources<T>(string fileNameNoExt, string resourcesLoadPath) where T : class
        {
            // The resources path is concatenated directly, so it needs its trailing slash, as in
            // PlaceholderLevelData/ followed by the name.
            var levelFile = Resources.Load<TextAsset>(resourcesLoadPath + fileNameNoExt);
            if (levelFile == null)
            {
                return null;
            }

            var levelData = SerializationHelpers.DeserializeFromContent<T, JsonNetSerializer>(levelFile.text);
            Resources.UnloadAsset(levelFile);
            levelFile = null;
            return levelData;
        }

        public static T LoadFromFile<T>(string fullPathWithFileName) where T : class
        {
            if (string.IsNullOrEmpty(fullPathWithFileName))
                return null;

            string content = File.ReadAllText(fullPathWithFileName);

            if (string.IsNullOrEmpty(content)) return null;

            return SerializationHelpers.DeserializeFromContent<T, JsonNetSerializer>(content);
        }
    }
}
