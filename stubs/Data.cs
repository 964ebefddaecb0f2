// Stand-in for Unity's Application paths, Resources, SceneManager and JsonUtility (public fields
// only, and NaN written bare, as Unity writes them; the text is handed to System.Text.Json).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// By default the build output, where the game's map folder is copied.
        public static string dataPath { get { return Engine.dataPath; } }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.persistentDataPath);
                return Engine.persistentDataPath;
            }
        }
    }

    public static class Resources
    {
        /// What the host registered under that path, or null.
        public static Object Load(string path)
        {
            return Engine.resources.TryGetValue(path, out Object found) ? found : null;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) Write(writer, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter writer, object value)
        {
            switch (value)
            {
                case null: writer.WriteNullValue(); break;
                case string s: writer.WriteStringValue(s); break;
                case bool b: writer.WriteBooleanValue(b); break;
                case int i: writer.WriteNumberValue(i); break;
                case float f when float.IsFinite(f): writer.WriteNumberValue(f); break;
                case float f: writer.WriteRawValue(f.ToString(CultureInfo.InvariantCulture), true); break;
                case IList list:
                    writer.WriteStartArray();
                    foreach (object item in list) Write(writer, item);
                    writer.WriteEndArray();
                    break;
                default:
                    writer.WriteStartObject();
                    // Every public instance field is written, whatever its type. Unity's
                    // JsonUtility skips fields marked NonSerialized and nested types without
                    // Serializable.
                    foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        writer.WritePropertyName(f.Name);
                        Write(writer, f.GetValue(value));
                    }
                    writer.WriteEndObject();
                    break;
            }
        }

        /// No constructor runs; fields missing from the text keep their zero value.
        public static T FromJson<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return (T)Read(doc.RootElement, typeof(T));
        }

        static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(float)) return e.GetSingle();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) array.SetValue(Read(item, type.GetElementType()), i++);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object obj = RuntimeHelpers.GetUninitializedObject(type);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
                if (f != null) f.SetValue(obj, Read(p.Value, f.FieldType));
            }
            return obj;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }

        /// <summary>
        /// The Scene here carries only a name, whereas Unity's Scene also has buildIndex, path and
        /// isLoaded.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
