// Stand-in for Unity's Camera (it looks along +z and never turns), Screen, Time and Input (set
// by the host for each frame; touches do not move the mouse).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// The camera on the object tagged MainCamera.
        public static Camera main { get { return Engine.MainCamera(); } }

        /// World units per screen pixel at the given distance in front of the camera.
        float UnitsPerPixel(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return halfHeight / (Screen.height / 2f);
        }

        /// z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = UnitsPerPixel(position.z);
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float unit = UnitsPerPixel(position.z - c.z);
            return new Vector3((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The size changes at once here, whereas Unity applies a resolution change only after
            // the current frame.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/60 s here, unlike Unity, where deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only two keys exist here, with Unity's values; Unity's KeyCode has a member for every key.
    /// </summary>
    public enum KeyCode { Backspace = 8, Space = 32 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector3 nextMouse, mouse;
        internal static bool nextHeld, held, wasHeld;
        internal static List<Touch> nextTouches, touches;
        internal static List<KeyCode> nextKeys, keys;

        internal static void Reset()
        {
            nextMouse = mouse = Vector3.zero;
            nextHeld = held = wasHeld = false;
            nextTouches = new List<Touch>();
            touches = new List<Touch>();
            nextKeys = new List<KeyCode>();
            keys = new List<KeyCode>();
        }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = nextHeld;
            mouse = nextMouse;
            touches = nextTouches;
            nextTouches = new List<Touch>();
            keys = nextKeys;
            nextKeys = new List<KeyCode>();
        }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 ever reports as held here; Unity also tracks buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }
}
