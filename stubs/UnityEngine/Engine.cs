// Stand-in for the Unity engine: its internal scene, message and lifecycle machinery, headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static bool BuildingAsset;
        internal static readonly List<Transform> Roots = new List<Transform>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static readonly List<MonoBehaviour> PendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Scene objects in hierarchy order (depth first); only active ones when asked.</summary>
        internal static List<GameObject> Objects(bool activeOnly)
        {
            var found = new List<GameObject>();
            void Add(Transform t)
            {
                if (activeOnly && !t.gameObject._activeSelf)
                {
                    return;
                }
                found.Add(t.gameObject);
                t._children.ForEach(Add);
            }
            Roots.ForEach(Add);
            return found;
        }

        internal static List<T> Components<T>()
        {
            var found = new List<T>();
            foreach (var go in Objects(true))
            {
                foreach (var c in go._components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        /// <summary>The most derived instance method of that name and arity, private ones in base classes too.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            if (!_methods.TryGetValue((type, name, argumentCount), out var found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = Array.Find(t.GetMethods(flags), m => m.Name == name && m.GetParameters().Length == argumentCount);
                }
                _methods[(type, name, argumentCount)] = found;
            }
            return found;
        }

        internal static object Send(MonoBehaviour target, string message, params object[] args)
        {
            var method = FindMethod(target.GetType(), message, args.Length);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Components<MonoBehaviour>())
            {
                if (b._awoken && !b._destroyed)
                {
                    Send(b, message, args);
                }
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log(e);
            }
        }

        /// <summary>
        /// Only the first line of the stack trace is printed, after the type and message, whereas
        /// Unity logs an uncaught exception with its whole stack trace.
        /// </summary>
        internal static void Log(Exception e) =>
            Debug.LogError($"{e.GetType().FullName}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}");

        internal static void Wake(MonoBehaviour b)
        {
            if (!b._awoken && b.gameObject.activeInHierarchy)
            {
                b._awoken = true;
                Send(b, "Awake");
            }
            if (b._awoken && b.enabled && !b._destroyed && b.gameObject.activeInHierarchy)
            {
                Enable(b);
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (b._enabledCalled)
            {
                return;
            }
            b._enabledCalled = true;
            Send(b, "OnEnable");
            if (!b._started && !b._startQueued)
            {
                b._startQueued = true;
                PendingStarts.Add(b);
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (b._enabledCalled)
            {
                b._enabledCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Activate(GameObject go) => ForActive(go, Wake);

        internal static void Deactivate(GameObject go) => ForActive(go, b =>
        {
            Disable(b);
            StopCoroutines(b);
        });

        /// <summary>Each behaviour of go and of its children whose own flag is active, in hierarchy order.</summary>
        private static void ForActive(GameObject go, Action<MonoBehaviour> action)
        {
            foreach (var c in go._components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    action(b);
                }
            }
            foreach (var child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    ForActive(child.gameObject, action);
                }
            }
        }

        internal static void RunStarts()
        {
            while (PendingStarts.Count > 0)
            {
                var batch = PendingStarts.ToArray();
                PendingStarts.Clear();
                foreach (var b in batch)
                {
                    b._startQueued = false;
                    if (b._destroyed || b._started || !b.isActiveAndEnabled)
                    {
                        continue;
                    }
                    b._started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner) => Coroutines.ForEach(c => c.Done |= c.Owner == owner);

        internal static void FlushDestroyQueue()
        {
            while (DestroyQueue.Count > 0)
            {
                var batch = DestroyQueue.ToArray();
                DestroyQueue.Clear();
                Array.ForEach(batch, DestroyNow);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform is ignored here without any message, whereas Unity logs an error that a
            // Transform can't be destroyed and its GameObject should be destroyed instead.
            if (obj == null || obj is Transform)
            {
                return;
            }
            var go = obj as GameObject;
            if (go == null && obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                }
                c.gameObject._components.Remove(c);
            }
            else if (go != null && go.activeInHierarchy)
            {
                Deactivate(go);
            }
            go?.transform.Siblings.Remove(go.transform);
            Kill(obj);
        }

        /// <summary>Coroutines stop, OnDestroy, marked destroyed: the object, its components and its children.</summary>
        private static void Kill(Object obj)
        {
            if (obj is MonoBehaviour b)
            {
                StopCoroutines(b);
                if (b._awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            if (obj is GameObject go)
            {
                Array.ForEach(go._components.ToArray(), Kill);
                Array.ForEach(go.transform._children.ToArray(), t => Kill(t.gameObject));
            }
            obj._destroyed = true;
        }
    }
}
