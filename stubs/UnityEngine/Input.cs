// A plain stand-in for the Unity engine: Input, fed by the start instead of a keyboard and mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { P }

    public static class Input
    {
        /// <summary>Axis values and held keys, set by the start.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> keys = new HashSet<string>();
        static HashSet<string> lastFrameKeys = new HashSet<string>();

        public static Vector2 mouseScrollDelta { get; set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key.ToString().ToLowerInvariant());

        /// <summary>True only in the first frame that the key is held.</summary>
        public static bool GetKeyDown(string name) => keys.Contains(name) && !lastFrameKeys.Contains(name);

        internal static void EndFrame() => lastFrameKeys = new HashSet<string>(keys);

        internal static void Clear()
        {
            axes.Clear();
            keys.Clear();
            lastFrameKeys.Clear();
            mouseScrollDelta = Vector2.zero;
        }
    }
}
