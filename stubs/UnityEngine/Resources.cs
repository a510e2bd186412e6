// Stand-in for the Unity engine: Resources (text files beside the assembly, and assets the host registers).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Load(path) looks first for a text file AppContext.BaseDirectory/Resources/path + ".json" (returned as
    /// a TextAsset named after the file), then for an asset the host registered with
    /// Register(path, asset). Load&lt;T&gt; with a component type T returns that component of a registered
    /// prefab GameObject. Returns null when nothing matches.
    /// </summary>
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, TextAsset> s_texts = new Dictionary<string, TextAsset>();

        /// <summary>Host-only: makes an asset (usually a prefab from GameObject.CreatePrefab) loadable by path.</summary>
        public static void Register(string path, Object asset) => s_registered[path] = asset;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset text = LoadText(path);
                if (!(text is null))
                {
                    return text;
                }
            }
            Object asset = Registered(path);
            if (asset is null)
            {
                return null;
            }
            if (systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done();
        private static Object Registered(string path) => s_registered.TryGetValue(path, out Object asset) && asset ? asset : null;

        private static TextAsset LoadText(string path)
        {
            if (s_texts.TryGetValue(path, out TextAsset cached))
            {
                return cached;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            TextAsset text = new TextAsset(File.ReadAllText(file));
            text.name = Path.GetFileNameWithoutExtension(file);
            s_texts[path] = text;
            return text;
        }

        internal static void Reset()
        {
            s_registered.Clear();
            s_texts.Clear();
        }
    }
}
