// Stand-in for Unity's runtime services (UnityEngine): Time, Input, KeyCode, Screen, Application,
// QualitySettings, Resources/TextAsset and the attributes the scripts use. Input is fed by the
// host: a button or key is down for exactly one frame, an axis is held until released.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public static class Time
    {
        /// <summary>Inside FixedUpdate this is the fixed step, as in Unity.</summary>
        public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { None, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host: the button (Submit, Cancel, Fire1..3) is down during the next frame only.</summary>
        public static void PressButton(string name) => buttons.Add(name);
        /// <summary>Host: the key is down during the next frame only.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);
        /// <summary>Host: holds an axis (Horizontal, Vertical) at a value until set back to 0.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void EndFrame() { buttons.Clear(); keys.Clear(); }

        public static bool GetButtonDown(string name) => buttons.Contains(name);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static bool anyKey
        {
            get
            {
                if (buttons.Count > 0 || keys.Count > 0) return true;
                foreach (var v in axes.Values) if (v != 0) return true;
                return false;
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Set once Quit was called; the host ends then.</summary>
        public static bool quitRequested { get; internal set; }
        public static void Quit() => quitRequested = true;

        /// <summary>The save folder: the environment variable GAME_SAVE_DIR, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gal-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        /// <summary>Folder of the real resource files (TextAssets): "Resources" beside the program.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A TextAsset is read from its file (null when missing); other assets are blank
        /// placeholders of that name: a prefab GameObject outside the scene, a Sprite, an AudioClip.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Path.Combine(Folder, path + ".txt");
                return File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            if (typeof(T) == typeof(GameObject))
                return (T)(Object)new GameObject(path, false) { placeholder = true };
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }
}
