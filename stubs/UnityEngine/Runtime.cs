// Stand-in for Unity's Time, Input, Debug, Application, Screen, Resources and SceneManager: written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameTime = 1f / 60f;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Both steps are fixed at one sixtieth of a second and cannot be set. In Unity,
        /// fixedDeltaTime is settable and defaults to 0.02.
        /// </summary>
        public static float unscaledDeltaTime { get { return frameTime; } }
        public static float fixedDeltaTime { get { return frameTime; } }
        static float fixedDebt;

        internal static void Reset() { timeScale = 1f; time = 0; deltaTime = 0; fixedDebt = 0; }
        internal static void Advance()
        {
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            fixedDebt += deltaTime;
        }
        internal static bool TakeFixedStep()
        {
            if (fixedDebt < frameTime - 1e-5f) return false;
            fixedDebt = Math.Max(0, fixedDebt - frameTime);
            return true;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// GetKeyDown and GetKey read the same set here, so a newly pressed key and a held key look
        /// alike, unlike Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysDown.Contains(key); }
        /// <summary>
        /// Every button reads as not pressed, whatever the name. Unity reads its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Output("[error] " + message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static void Quit() { Engine.QuitRequested = true; Engine.Output("[quit]"); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, where Unity reports the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Resources
    {
        /// <summary>The folder holding the game's data (Resources/ at the project root, found upwards from the program).</summary>
        public static string root;

        public static Object Load(string path)
        {
            Object asset;
            if (Engine.resources.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(Root(), path + ".json");
            if (!File.Exists(file)) return null;
            asset = FromJson(File.ReadAllText(file));
            asset.name = Path.GetFileName(path);
            Engine.resources[path] = asset;
            return asset;
        }

        static string Root()
        {
            if (root != null) return root;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return root = Path.Combine(d.FullName, "Resources");
            return root = "Resources";
        }

        // "$type" names the class; the other keys are its public fields. A component field holds a sprite name.
        static Object FromJson(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                string typeName = doc.RootElement.GetProperty("$type").GetString();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                var asset = (Object)Activator.CreateInstance(type);
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    FieldInfo f = type.GetField(p.Name);
                    if (f != null) f.SetValue(asset, Value(p.Value, f.FieldType));
                }
                return asset;
            }
        }

        static object Value(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t == typeof(int)) return e.GetInt32();
            if (t == typeof(float)) return e.GetSingle();
            if (t.IsArray) return e.EnumerateArray().Select(x => Value(x, t.GetElementType())).ToArray().ToTypedArray(t.GetElementType());
            if (typeof(Component).IsAssignableFrom(t))
            {
                Component c = Engine.Prefab(e.GetString()).AddComponent(t);
                PropertyInfo sprite = t.GetProperty("spriteName");
                if (sprite != null) sprite.SetValue(c, e.GetString());
                return c;
            }
            return null;
        }

        static Array ToTypedArray(this object[] items, Type element)
        {
            Array a = Array.CreateInstance(element, items.Length);
            for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
            return a;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object o) { return o is Scene && (Scene)o == this; }
        public override int GetHashCode() { return (name ?? "").GetHashCode(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static Scene GetSceneByName(string name) { return name == Engine.ActiveScene ? new Scene { name = name } : new Scene(); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

// Namespaces that appear only in the game's using lines; a type each makes them exist.
namespace UnityEngine.UI { public static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { public static class NamespaceMarker { } }
namespace UnityEditor { public static class NamespaceMarker { } }
