// Stand-in for the Unity engine's Input: keys, axes and acceleration set by the host (no engine here).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, A = 97, F = 102, Keypad2 = 258, Keypad8 = 264 }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 acceleration { get; set; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed) down.Remove(key);
            else if (!down.ContainsKey(key)) down[key] = Time.frameCount + 1;
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static bool GetKey(KeyCode key) { return down.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.TryGetValue(key, out int frame) && frame == Time.frameCount; }
        /// <summary>
        /// An unset axis gives 0 here, but Unity throws for an axis name that is not set up. The
        /// value is returned as the host set it.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        internal static void Clear()
        {
            down.Clear();
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }
}
