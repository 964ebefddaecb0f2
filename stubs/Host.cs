// Not a Unity type: the host's handle on the stand-in engine, doing the Unity player's part.
// It registers scene builders and resources, sets the input of the next frame, runs frames,
// points the data paths, and resets everything between tests.
using System;

namespace UnityEngine
{
    public static class Host
    {
        /// The builder makes the scene's objects; they wake once it returns.
        public static void Scene(string name, Action build) { Engine.builders[name] = build; }

        /// What Resources.Load(path) gives. A GameObject made here is a prefab: it stays outside
        /// the scene and never wakes.
        public static T Register<T>(string path, Func<T> make) where T : Object
        {
            T made = null;
            Engine.Build(() =>
            {
                made = make();
                if (made is GameObject go) Engine.Detach(go);
            });
            Engine.resources[path] = made;
            return made;
        }

        public static void Load(string scene)
        {
            Engine.sceneToLoad = scene;
            Engine.EndOfFrame();
        }

        /// The mouse keeps this position and button state until it is set again.
        public static void Mouse(Vector2 position, bool held)
        {
            Input.nextMouse = position;
            Input.nextHeld = held;
        }

        /// Touches and keys last for the next frame only.
        public static void Touch(Vector2 position, TouchPhase phase)
        {
            Input.nextTouches.Add(new Touch { position = position, phase = phase });
        }

        public static void Key(KeyCode key) { Input.nextKeys.Add(key); }

        /// Calls a UI handler in the next frame, after the Start of new components, as the event
        /// system does from its Update; an exception is logged and counted like a callback's.
        public static void Invoke(string what, Action handler)
        {
            Engine.uiEvents += () =>
            {
                try { handler(); }
                catch (Exception e) { Engine.Report(what, e); }
            };
        }

        public static void Frame() { Engine.Frame(); }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--) Engine.Frame();
        }

        public static void Paths(string dataPath, string persistentDataPath)
        {
            Engine.dataPath = dataPath;
            Engine.persistentDataPath = persistentDataPath;
        }

        public static void Reset() { Engine.Reset(); }

        public static int Exceptions { get { return Engine.exceptions; } }
        public static int Vibrations { get { return Engine.vibrations; } }
    }
}
