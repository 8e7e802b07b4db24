// Stand-in for the Unity engine: UnityEngine.SceneManagement.SceneManager (scenes are host-registered builders), headless.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly List<string> Loaded = new List<string>();
        internal static readonly List<(string Name, LoadSceneMode Mode)> Pending = new List<(string, LoadSceneMode)>();

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Builders.ContainsKey(sceneName))
            {
                Pending.Add((sceneName, mode));
            }
            else
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            }
        }

        /// <summary>Single destroys at once every object not kept by DontDestroyOnLoad; then the builder runs.</summary>
        internal static void LoadPending()
        {
            var loads = Pending.ToArray();
            Pending.Clear();
            foreach (var (name, mode) in loads)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var root in Engine.Roots.ToArray())
                    {
                        if (!root.gameObject._keep)
                        {
                            Engine.DestroyNow(root.gameObject);
                        }
                    }
                    Loaded.Clear();
                }
                Loaded.Add(name);
                Engine.Guard(Builders[name]);
            }
        }
    }
}
