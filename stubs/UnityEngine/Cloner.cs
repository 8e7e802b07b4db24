// Stand-in for the Unity engine: Instantiate's copying (what Unity's serialisation copies), headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, _activeSelf = source._activeSelf };
            if (source.transform is RectTransform)
            {
                go.AddComponent(typeof(RectTransform));
            }
            if (parent != null)
            {
                Engine.Roots.Remove(go.transform);
                go.transform._parent = parent;
                parent._children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source._components)
            {
                if (!(c is Transform))
                {
                    var component = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(component);
                    map[c] = component;
                }
            }
            foreach (var child in source.transform._children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>Engine types: all their state; game types: public fields. References into the copied hierarchy follow map.</summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map));
            }
        }

        private static List<FieldInfo> Fields(Type type)
        {
            if (_fields.TryGetValue(type, out var found))
            {
                return found;
            }
            found = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(flags))
                {
                    // Game types have only their public fields copied, so a private field marked
                    // [SerializeField] keeps its default in the copy, whereas Unity's Instantiate
                    // copies it.
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (t.Assembly == typeof(Object).Assembly || f.IsPublic))
                    {
                        found.Add(f);
                    }
                }
            }
            return _fields[type] = found;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map != null && map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when list.GetType().IsGenericType && list.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
                // Any other reference, such as an instance of a [Serializable] class, ends up
                // shared by the original and the copy, whereas Unity's serialisation gives the
                // copy its own instance.
                default:
                    return value;
            }
        }
    }
}
