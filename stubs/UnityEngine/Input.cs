// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. Input: keys, mouse buttons, axes and tilt, set by EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static readonly List<KeyCode> s_press = new List<KeyCode>(), s_release = new List<KeyCode>();
        internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static Vector3 acceleration { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out float v) ? v : 0f;

        // A pressed key goes down on the next frame and up on the frame after it.
        internal static void Press(KeyCode key) => s_press.Add(key);

        internal static void NextFrame()
        {
            s_down.Clear();
            s_up.Clear();
            foreach (KeyCode k in s_release)
            {
                s_up.Add(k);
            }
            s_release.Clear();
            foreach (KeyCode k in s_press)
            {
                s_down.Add(k);
                s_release.Add(k);
            }
            s_press.Clear();
        }

        internal static void Reset()
        {
            s_down.Clear();
            s_up.Clear();
            s_press.Clear();
            s_release.Clear();
            s_axes.Clear();
            acceleration = Vector3.zero;
        }
    }
}
