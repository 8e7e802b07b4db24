using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The player's device: turns the head that Cardboard reports and lets frames pass.
    /// </summary>
    public static class Player
    {
        public const float FrameTime = 1f / 30;

        private static string _followed;

        /// <summary>
        /// Turns the head to a yaw and a pitch in degrees (positive pitch looks up).
        /// </summary>
        public static void Look(float yaw, float pitch)
        {
            _followed = null;
            Cardboard.SDK.HeadPose.Orientation = Quaternion.Euler(-pitch, yaw, 0);
        }

        /// <summary>
        /// Keeps the gaze on the object with this name or path end (such as "Left/Play") until the
        /// next look; false when there is none.
        /// </summary>
        public static bool Look(string name)
        {
            _followed = name;
            return Follow();
        }

        /// <summary>
        /// Runs frames of 1/30 s; in real time, as a device does, when asked (the answers of the
        /// network then come in time), else as fast as they go.
        /// </summary>
        public static void Wait(float seconds, bool realTime = false)
        {
            var clock = Stopwatch.StartNew();
            for (var elapsed = 0f; elapsed < seconds - FrameTime / 2; elapsed += FrameTime)
            {
                Follow();
                Host.Step(FrameTime);
                if (realTime && clock.Elapsed.TotalSeconds < elapsed + FrameTime)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(elapsed + FrameTime - clock.Elapsed.TotalSeconds));
                }
            }
        }

        /// <summary>
        /// The object with this name or path end, such as "Left/Play", or null.
        /// </summary>
        public static Transform Find(string name)
        {
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                var path = transform.name;
                for (var parent = transform.parent; parent != null; parent = parent.parent)
                {
                    path = parent.name + "/" + path;
                }
                if (path == name || path.EndsWith("/" + name))
                {
                    return transform;
                }
            }
            return null;
        }

        private static bool Follow()
        {
            var target = _followed == null ? null : Find(_followed);
            if (target == null)
            {
                return false;
            }
            var point = target.position;
            var colliders = target.GetComponentsInChildren<CapsuleCollider>();
            if (colliders.Length > 0)
            {
                point = colliders[0].transform.TransformPoint(colliders[0].center);
            }
            Cardboard.SDK.HeadPose.Orientation = Quaternion.LookRotation(point - Scenes.EyePosition);
            return true;
        }
    }
}
