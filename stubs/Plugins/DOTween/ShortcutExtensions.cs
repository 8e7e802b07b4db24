// Stand-in for the DOTween plug-in (DG.Tweening.ShortcutExtensions): the Transform tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position from where it is through the points (as DOTween, ignoring mode and resolution).</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            var points = new List<Vector3>(path);
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                if (target.position != points[0])
                {
                    points.Insert(0, target.position);
                }
            }, t => target.position = PathPoint(points, t)));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.Add(new Tweener(target, duration, () => from = target.localPosition.y, t =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, from + (endValue - from) * t, p.z);
            }));
        }

        private static Vector3 PathPoint(List<Vector3> p, float t)
        {
            int segments = p.Count - 1;
            if (segments < 1)
            {
                return p[0];
            }
            // Time is split evenly among the segments, so long segments are crossed faster,
            // whereas DOTween moves along a path at constant speed.
            int i = Math.Min((int)(t * segments), segments - 1);
            float u = t * segments - i;
            Vector3 b = p[i], c = p[i + 1];
            Vector3 a = i > 0 ? p[i - 1] : b + (b - c);
            Vector3 d = i + 2 < p.Count ? p[i + 2] : c + (c - b);
            return (b * 2f + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * (u * u) + (b * 3f - a - c * 3f + d) * (u * u * u)) * 0.5f;
        }
    }
}
