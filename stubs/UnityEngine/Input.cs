// Stand-in for the Unity engine: input as the host sets it. The mouse button, touches, buttons and
// keys last one frame; the mouse position and axes stay until set again.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool mouseDown;
        static readonly List<Touch> touches = new List<Touch>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touches.Count; } }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can be pressed in this stub, so any other button reads false.
            return button == 0 && mouseDown;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static float GetAxis(string name)
        {
            // An axis name that was never set gives 0 here, where Unity throws for an axis not set
            // up in the input settings.
            return axes.TryGetValue(name, out float v) ? v : 0f;
        }

        public static bool GetButtonDown(string name)
        {
            return buttons.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        // For the host only.
        public static void PressMouseButton() { mouseDown = true; }
        public static void AddTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void PressButton(string name) { buttons.Add(name); }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            mouseDown = false;
            touches.Clear();
            buttons.Clear();
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
