// Stand-in for the Unity engine: asset types TextAsset, AudioClip, Material, Texture, Texture2D and ScriptableObject.
using System;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [NonSerialized] private readonly string m_text;

        public TextAsset(string text) => m_text = text ?? "";
        public string text => m_text;
        public override string ToString() => m_text;
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public float length { get; set; }

        /// <summary>Host-only: a clip with a name and a length in seconds (no samples).</summary>
        public static AudioClip Create(string name, float length)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Cloner.CreateInstance(type);
            so.name = "";
            return so;
        }
    }
}
