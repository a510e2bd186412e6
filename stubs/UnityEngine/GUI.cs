// Stand-in for the Unity engine: GUI (immediate-mode Button and Label, driven and read by the host).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// GUI.Label records its text in shownLabels, cleared when a frame's OnGUI pass starts. GUI.Button returns true once for a click the host queued
    /// with QueueClick(text); a queued click is offered to the next frame's OnGUI pass only.
    /// </summary>
    public class GUI
    {
        private static readonly List<string> s_clicks = new List<string>();
        private static readonly List<string> s_pending = new List<string>();

        /// <summary>Host-readable: the labels shown by the last OnGUI pass.</summary>
        public static readonly List<string> shownLabels = new List<string>();

        /// <summary>Host-only: clicks the button with this text during the next frame's OnGUI pass.</summary>
        public static void QueueClick(string text) => s_pending.Add(text);

        public static bool Button(Rect position, string text) => s_clicks.Remove(text);

        public static void Label(Rect position, string text) => shownLabels.Add(text);

        internal static void BeginFrame()
        {
            shownLabels.Clear();
            s_clicks.Clear();
            s_clicks.AddRange(s_pending);
            s_pending.Clear();
        }

        internal static void EndFrame() => s_clicks.Clear();

        internal static void Reset()
        {
            s_clicks.Clear();
            s_pending.Clear();
            shownLabels.Clear();
        }
    }
}
