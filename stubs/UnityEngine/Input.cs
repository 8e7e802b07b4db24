// Stand-in for the Unity engine: UnityEngine.Input (keys the host pressed), headless.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> Queued = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
    }
}
