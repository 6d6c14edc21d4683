// Stands in for the Unity engine: Input, the keyboard and mouse state that the host sets between frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host sets which keys and mouse buttons are held; GetKeyDown and GetMouseButtonDown are true during the one
    /// frame (Engine.Step) that follows a press.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, bool> _held = new Dictionary<string, bool>();
        static readonly HashSet<string> _lastFrame = new HashSet<string>();
        static readonly HashSet<string> _down = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static bool anyKey { get { return _held.Any(h => h.Value); } }

        public static void SetKey(KeyCode key, bool held)
        {
            _held[KeyName(key)] = held;
        }

        public static void SetMouseButton(int button, bool held)
        {
            SetKey(KeyCode.Mouse0 + button, held);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(KeyName(key));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        static string KeyName(KeyCode key)
        {
            return key.ToString();
        }

        /// <summary>Works out this frame's down edges from the held state.</summary>
        internal static void BeginFrame()
        {
            var held = new HashSet<string>(_held.Where(h => h.Value).Select(h => h.Key));
            _down.Clear();
            _down.UnionWith(held.Except(_lastFrame));
            _lastFrame.Clear();
            _lastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            _held.Clear();
            _lastFrame.Clear();
            _down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Unity's key codes (the usual keys; the values are Unity's).</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
