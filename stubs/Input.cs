// Stands in for the engine's input, time and screen: the host sets keys, buttons, the pointer, the
// wheel and touches, and each frame turns them into what the scripts read.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { Space, Escape, F1, Mouse0, Mouse1 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Screen {
        /// <summary>
        /// These are fixed at 800 by 520 and settable in this stub. In Unity, Screen.width and
        /// Screen.height are read-only and report the real window.
        /// </summary>
        public static int width = 800, height = 520;
        public static bool showCursor = true;
    }

    public static class Time {
        public static float time, deltaTime, realtimeSinceStartup;
    }

    public static class Input {
        /// <summary>Pixels, y up; the host moves it.</summary>
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly List<Touch> nextTouches = new List<Touch>();
        static Vector3 lastMousePosition, mouseMove;
        static float wheel, nextWheel;

        public static void Press(KeyCode key) {
            held.Add(key);
            pressed.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        public static void Scroll(float delta) => nextWheel += delta;

        public static void AddTouch(float x, float y, TouchPhase phase, int finger) =>
            nextTouches.Add(new Touch { position = new Vector2(x, y), phase = phase, fingerId = finger });

        internal static void Clear() {
            held.Clear();
            pressed.Clear();
            nextTouches.Clear();
            nextWheel = 0;
            mousePosition = lastMousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        internal static void BeginFrame() {
            mouseMove = mousePosition - lastMousePosition;
            lastMousePosition = mousePosition;
            wheel = nextWheel;
            nextWheel = 0;
            touches = nextTouches.ToArray();
            nextTouches.Clear();
        }

        internal static void EndFrame() => pressed.Clear();

        /// <summary>
        /// An axis name other than these three gives 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? mouseMove.x : axisName == "Mouse Y" ? mouseMove.y : axisName == "Mouse ScrollWheel" ? wheel : 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }
}
