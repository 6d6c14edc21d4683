// Stands in for the Unity engine: Input, keyboard, mouse, button and axis state that the host sets between frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// GetKey, GetButton and GetMouseButton read the state the host set; the Down and Up forms are true during the
    /// one frame (Engine.Step) that follows a change.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, bool> _held = new Dictionary<string, bool>();
        static readonly HashSet<string> _lastFrame = new HashSet<string>();
        static readonly HashSet<string> _down = new HashSet<string>();
        static readonly HashSet<string> _up = new HashSet<string>();
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool anyKey { get { return _held.Any(h => h.Value && !h.Key.StartsWith("button:")); } }

        public static bool anyKeyDown { get { return _down.Any(k => !k.StartsWith("button:")); } }

        public static void SetKey(KeyCode key, bool held)
        {
            _held[KeyName(key)] = held;
        }

        public static void SetMouseButton(int button, bool held)
        {
            SetKey(KeyCode.Mouse0 + button, held);
        }

        public static void SetButton(string buttonName, bool held)
        {
            _held["button:" + buttonName] = held;
        }

        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static bool GetKey(KeyCode key)
        {
            return IsHeld(KeyName(key));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(KeyName(key));
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(KeyName(key));
        }

        /// <summary>Unity's key names: "a", "1", "space", "escape", "left shift", "up", "f1", ...</summary>
        public static bool GetKey(string name)
        {
            return GetKey(ParseKey(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(ParseKey(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(ParseKey(name));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static bool GetButton(string buttonName)
        {
            return IsHeld("button:" + buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return _down.Contains("button:" + buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return _up.Contains("button:" + buttonName);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        static bool IsHeld(string name)
        {
            bool held;
            return _held.TryGetValue(name, out held) && held;
        }

        static string KeyName(KeyCode key)
        {
            return key.ToString();
        }

        static KeyCode ParseKey(string name)
        {
            name = name.Replace(" ", "");
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "leftctrl": return KeyCode.LeftControl;
                case "rightctrl": return KeyCode.RightControl;
            }
            KeyCode key;
            if (Enum.TryParse(name, true, out key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        /// <summary>Works out this frame's down and up edges from the held state.</summary>
        internal static void BeginFrame()
        {
            var held = new HashSet<string>(_held.Where(h => h.Value).Select(h => h.Key));
            _down.Clear();
            _up.Clear();
            _down.UnionWith(held.Except(_lastFrame));
            _up.UnionWith(_lastFrame.Except(held));
            _lastFrame.Clear();
            _lastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            _held.Clear();
            _lastFrame.Clear();
            _down.Clear();
            _up.Clear();
            _axes.Clear();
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
