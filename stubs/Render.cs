// Stand-in for Unity's renderers, materials, shaders, audio and the handheld device. Nothing is
// drawn or played: they keep the values that the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// Null for a name that the host never registered.
        public static Shader Find(string name)
        {
            foreach (Object o in Engine.resources.Values)
            {
                if (o is Shader s && s.name == name) return s;
            }
            return null;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors;

        public Material(Shader shader) { colors = new Dictionary<string, Color>(); }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color value) { colors[name] = value; }

        /// Black where unset.
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.black; }
    }

    /// Every renderer has its own material, copied on Instantiate.
    public class Renderer : Component
    {
        Material own;

        public Material material
        {
            get { return own ?? (own = new Material((Shader)null)); }
            set { own = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public float startWidth = 1, endWidth = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public bool loop;
        public bool useWorldSpace = true;

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class AudioSource : Component
    {
        float level = 1;

        /// From 0 to 1.
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public static class Handheld
    {
        /// The device's stand-in: it writes a line and counts.
        public static void Vibrate()
        {
            Engine.vibrations++;
            Console.WriteLine("(the device vibrates)");
        }
    }
}
