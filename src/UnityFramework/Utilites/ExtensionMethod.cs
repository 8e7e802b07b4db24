/*
 * Builds a Rect of the given size centred on x and y; center (10,10) with 4x2 gives Rect(8,9,4,2).
 */
using UnityEngine;

namespace UnityFramework.Utilites
{
    public static class ExtensionMethod
    {
        public static Rect ToRect(this Vector3 center, float width, float height)
        {
            return new Rect(center.x - width / 2, center.y - height / 2, width, height);
        }
    }
}
