// Stand-in for the Unity engine: UnityEngine.Transform, headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;
        [NonSerialized] internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        /// <summary>
        /// Multiplies scales per axis and ignores rotation, so rotated parents with uneven scale
        /// give other values than Unity.
        /// </summary>
        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        internal List<Transform> Siblings => _parent != null ? _parent._children : gameObject._isAsset ? new List<Transform>() : Engine.Roots;

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            // Nothing refuses a parent that is this transform or one of its children, unlike
            // Unity, which rejects such a parent.
            if (parent == _parent)
            {
                return;
            }
            var go = gameObject;
            var was = go.activeInHierarchy;
            Vector3 worldPosition = position, worldScale = lossyScale;
            var worldRotation = rotation;
            Siblings.Remove(this);
            _parent = parent;
            Siblings.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                _localScale = parent == null ? worldScale : Vector3.Divide(worldScale, parent.lossyScale);
            }
            if (!was && go.activeInHierarchy)
            {
                Engine.Activate(go);
            }
            else if (was && !go.activeInHierarchy)
            {
                Engine.Deactivate(go);
            }
        }

        public Transform FindChild(string name)
        {
            var found = this;
            foreach (var part in name.Split('/'))
            {
                found = found._children.Find(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void SetAsLastSibling()
        {
            var siblings = Siblings;
            siblings.Remove(this);
            siblings.Add(this);
        }

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => _localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = _parent == null ? point : _parent.InverseTransformPoint(point);
            return Vector3.Divide(Quaternion.Inverse(_localRotation) * (p - _localPosition), _localScale);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            var v = _parent == null ? vector : _parent.InverseTransformVector(vector);
            return Vector3.Divide(Quaternion.Inverse(_localRotation) * v, _localScale);
        }
    }
}
