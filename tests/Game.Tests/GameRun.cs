using System;
using System.IO;
using System.Reflection;
using Example;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityFramework.Utilites;
using UnityUtilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as a new run of the app finds it: a fresh engine, the game's statics as a new
    /// process has them, the device's values, and the start's scenes and prefabs.
    /// </summary>
    public static class GameRun
    {
        private static readonly Tuple<Type, string>[] Statics =
        {
            Tuple.Create(typeof(SharedModel), "_instance"),
            Tuple.Create(typeof(Storage), "_shared"),
            Tuple.Create(typeof(AeTracker), "_initialized"),
            Tuple.Create(typeof(AeTracker), "_currentTrackingCmd"),
            Tuple.Create(typeof(AeTracker), "_failedWaitTime"),
            Tuple.Create(typeof(AdManager), "_initialized"),
            Tuple.Create(typeof(AudioManager), "_instance"),
            Tuple.Create(typeof(ConfigModel), "_isLoaded"),
            Tuple.Create(typeof(GameSceneController), "Instnace"),
        };

        private static bool _registered;

        /// <summary>
        /// A new run on a device with these values; returns what the game logs from now on.
        /// </summary>
        public static StringWriter Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string referrer = "", string dataPath = null)
        {
            Host.Reset();
            foreach (var entry in Statics)
            {
                var field = entry.Item1.GetField(entry.Item2, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            Host.Platform = platform;
            Host.AndroidAnswers["com.unityutilities.PackageManager.getInstallReferrer"] = referrer;
            Host.SetDataPath(dataPath ?? NewDataPath());
            AdNetwork.Answer = AdAnswer.Error;
            Player.Look(0, 0);
            if (!_registered)
            {
                Scenes.Register();
                _registered = true;
            }
            var log = new StringWriter();
            Console.SetOut(log);
            return log;
        }

        public static string NewDataPath()
        {
            return Path.Combine(Path.GetTempPath(), "zombie-tests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Loads a scene as the game does and runs its first frame.
        /// </summary>
        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Player.Wait(Player.FrameTime);
        }

        /// <summary>
        /// A new run that starts at birthplace, which loads GameScene, up to the first zombie's spawn.
        /// </summary>
        public static GameSceneController Game()
        {
            return Game(out _);
        }

        /// <summary>
        /// As Game(), with what the game logs from the start.
        /// </summary>
        public static GameSceneController Game(out StringWriter log)
        {
            log = Start();
            Load("birthplace");
            Player.Wait(3 * Player.FrameTime);
            return GameSceneController.Instnace;
        }

        public static T Private<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
