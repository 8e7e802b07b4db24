// Stand-in for the Unity engine: the host-facing driver (not a Unity API) that the example and the tests use, headless.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static string AppVersion = "1.0";
        public static int ScreenWidth = 1280, ScreenHeight = 720;
        public static string DeviceModel = "Headless", OperatingSystem = "Linux";

        /// <summary>Answers of the device's Android side, keyed "className.methodName" (AndroidJavaClass.CallStatic&lt;T&gt;).</summary>
        public static readonly Dictionary<string, object> AndroidAnswers = new Dictionary<string, object>();

        public static IList<string> LoadedScenes => SceneManager.Loaded.AsReadOnly();

        /// <summary>Sets Application.persistentDataPath (creates the dir) and (re)loads PlayerPrefs from its file there.</summary>
        public static void SetDataPath(string directory)
        {
            Directory.CreateDirectory(directory);
            Application.DataPath = directory;
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) => SceneManager.Builders[name] = build;

        /// <summary>
        /// Builds an asset object: the root (and everything created inside build) is not in the scene and gets no
        /// messages; Resources.Load&lt;GameObject&gt;(path) returns it. Returns the root.
        /// </summary>
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            var outer = Engine.BuildingAsset;
            Engine.BuildingAsset = true;
            try
            {
                var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(root);
                Engine.Assets[path] = root;
                return root;
            }
            finally
            {
                Engine.BuildingAsset = outer;
            }
        }

        /// <summary>Registers an asset for Resources.Load.</summary>
        public static void RegisterAsset(string path, Object asset) => Engine.Assets[path] = asset;

        public static void PressKey(KeyCode key) => Input.Queued.Add(key);

        /// <summary>One frame: times, Starts, Update, coroutines, animators and agents, destroys, scene loads.</summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.Realtime += deltaTime;
            Input.Down.UnionWith(Input.Queued);
            Input.Queued.Clear();
            Engine.RunStarts();
            SendToStarted("Update");
            foreach (var c in Engine.Coroutines.ToArray())
            {
                c.Update();
            }
            Engine.Coroutines.RemoveAll(c => c.Done);
            foreach (var b in Engine.Components<Behaviour>())
            {
                if (!b._destroyed && b.isActiveAndEnabled)
                {
                    b.EngineUpdate();
                }
            }
            Engine.FlushDestroyQueue();
            SceneManager.LoadPending();
            Input.Down.Clear();
        }

        public static void Pause(bool paused) => Engine.Broadcast("OnApplicationPause", paused);

        public static void Quit() => Engine.Broadcast("OnApplicationQuit");

        /// <summary>
        /// Destroys every scene object at once (kept ones too); clears loaded scenes, pending loads, keys; timeScale 1
        /// and Random's seed back to its start. Keeps registered scenes, assets and PlayerPrefs.
        /// </summary>
        public static void Reset()
        {
            foreach (var root in Engine.Roots.ToArray())
            {
                Engine.DestroyNow(root.gameObject);
            }
            Engine.DestroyQueue.Clear();
            Engine.PendingStarts.Clear();
            Engine.Coroutines.Clear();
            Engine.BuildingAsset = false;
            SceneManager.Loaded.Clear();
            SceneManager.Pending.Clear();
            Input.Queued.Clear();
            Input.Down.Clear();
            Time.timeScale = 1;
            Random.Reset();
        }

        private static void SendToStarted(string message)
        {
            foreach (var b in Engine.Components<MonoBehaviour>())
            {
                if (b._started && !b._destroyed && b.isActiveAndEnabled)
                {
                    Engine.Send(b, message);
                }
            }
        }
    }
}
