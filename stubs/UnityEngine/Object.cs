// Stand-in for the Unity engine: UnityEngine.Object, headless.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastId;
        private readonly int _id = ++_lastId;
        [NonSerialized] private string _name;
        [NonSerialized] internal bool _destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public int GetInstanceID() => _id;

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.DestroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Marks child objects too, without Unity's warning that only root objects can be
                // kept; scene loading here checks the mark only on roots.
                go._keep = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Components<T>().ToArray();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => _id;
    }
}
