// Stand-in for UnityEngine: input and the screen. The host has no pointer, touch or key device: the mouse and keys
// are pressed by the host's commands (Press, Move, Release, PressKey), each taking effect in the next frame, as a
// device's input does; UI is driven through the host's commands too.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        KeypadEnter = 271,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum IMECompositionMode { Auto, On, Off }

    public static class Input
    {
        static int downAt = -1, upAt = -1;
        static readonly Dictionary<KeyCode, int> keyDownAt = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static IMECompositionMode imeCompositionMode { get; set; }

        public static bool GetMouseButton(int button) => button == 0 && downAt >= 0 && Time.frameCount >= downAt && (upAt < 0 || Time.frameCount < upAt);
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == downAt;
        public static bool GetMouseButtonUp(int button) => button == 0 && Time.frameCount == upAt;
        public static bool GetKeyDown(KeyCode key) => keyDownAt.TryGetValue(key, out var at) && at == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keyDownAt.TryGetValue(key, out var at) && at + 1 == Time.frameCount;

        /// <summary>Presses the left button at the screen point (pixels from the bottom left) in the next frame.</summary>
        public static void Press(Vector3 position)
        {
            mousePosition = position;
            downAt = Time.frameCount + 1;
            upAt = -1;
        }

        /// <summary>Moves the mouse to the screen point.</summary>
        public static void Move(Vector3 position) => mousePosition = position;

        /// <summary>Releases the left button in the next frame, or in the one after its press.</summary>
        public static void Release()
        {
            if (downAt >= 0) upAt = System.Math.Max(Time.frameCount + 1, downAt + 1);
        }

        /// <summary>Presses the key down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) => keyDownAt[key] = Time.frameCount + 1;

        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
