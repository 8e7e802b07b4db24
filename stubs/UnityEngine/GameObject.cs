// Stand-in for the Unity engine: UnityEngine.GameObject, headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly bool _isAsset = Engine.BuildingAsset;
        internal bool _activeSelf = true, _keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (!_isAsset)
            {
                Engine.Roots.Add(transform);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when the tag set is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_isAsset && ActiveChain;

        internal bool ActiveChain => _activeSelf && (transform._parent == null || transform._parent.gameObject.ActiveChain);

        public static GameObject Find(string name)
        {
            var path = name.Trim('/').Split('/');
            foreach (var go in Engine.Objects(true))
            {
                var t = go.transform;
                var i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i])
                {
                    t = t._parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            var was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            else if (was && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.Type) == null)
                {
                    AddComponent(required.Type);
                }
            }
            if (componentType == typeof(RectTransform))
            {
                return ToRectTransform();
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || ActiveChain)
            {
                Collect(found, includeInactive);
            }
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            foreach (var c in _components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (var child in transform._children)
            {
                if (includeInactive || child.gameObject._activeSelf)
                {
                    child.gameObject.Collect(found, includeInactive);
                }
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        private RectTransform ToRectTransform()
        {
            var old = transform;
            if (old is RectTransform existing)
            {
                return existing;
            }
            var rect = new RectTransform
            {
                _localPosition = old._localPosition,
                _localRotation = old._localRotation,
                _localScale = old._localScale,
                _parent = old._parent
            };
            var siblings = old.Siblings;
            var index = siblings.IndexOf(old);
            if (index >= 0)
            {
                siblings[index] = rect;
            }
            rect._children.AddRange(old._children);
            rect._children.ForEach(c => c._parent = rect);
            rect.gameObject = this;
            _components[0] = transform = rect;
            old._destroyed = true;
            return rect;
        }
    }
}
