// Stand-in for UnityEngine: input and the screen. The host has no pointer, touch or key device on the world, so
// nothing is pressed; UI is driven through the host's commands instead.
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
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static IMECompositionMode imeCompositionMode { get; set; }

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;

        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
