// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): LoadScene takes effect at the
// end of the frame; the host registers the builder that makes each scene's objects by name.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "", pending;

        /// <summary>Host: makes the objects of the named scene; returns false for an unknown name.</summary>
        public static Func<string, bool> Exists = _ => false;
        public static Action<string> Build = _ => { };
        /// <summary>Raised after a scene was built (the host prints it).</summary>
        public static event Action<string> Loaded;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>An unknown name is an error, as in Unity; a known one loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Exists(sceneName))
                throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            pending = sceneName;
        }

        /// <summary>Host: builds a scene at once (the first scene).</summary>
        public static void LoadNow(string sceneName)
        {
            Engine.ClearScene();
            active = sceneName;
            Build(sceneName);
            Loaded?.Invoke(sceneName);
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            LoadNow(name);
        }
    }
}
