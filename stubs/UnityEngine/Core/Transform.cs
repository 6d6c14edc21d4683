// Stands in for the Unity engine: Transform, position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale; world values are the parents' translate-rotate-scale applied in turn.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        Vector3 _localPosition = Vector3.zero;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        protected internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return _parent is null ? this : _parent.root; } }

        public int childCount { get { return _children.Count; } }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }

        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }

        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 position
        {
            get { return _parent is null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent is null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } }

        /// <summary>The product of the scales up the hierarchy (exact while no parent combines rotation with uneven scale).</summary>
        public Vector3 lossyScale
        {
            get { return _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves this transform under the parent (or to the root for null), keeping its world position, rotation and
        /// scale when worldPositionStays, else its local values. Sends OnEnable/OnDisable if that changes activeInHierarchy.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent)) return;
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            Engine.ChangeActive(gameObject, () =>
            {
                if (!(_parent is null)) _parent._children.Remove(this);
                _parent = parent;
                if (!(parent is null)) parent._children.Add(this);
            });
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
            _localScale = parent is null ? worldScale : Divide(worldScale, parent.lossyScale);
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>The child with this name; a path such as "a/b" walks down the children.</summary>
        public Transform Find(string name)
        {
            var found = this;
            foreach (var part in name.Split('/'))
            {
                found = found._children.FirstOrDefault(c => c.name == part);
                if (found is null) return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            var inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return _parent is null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            var inParent = _parent is null ? position : _parent.InverseTransformPoint(position);
            return Divide(Quaternion.Inverse(_localRotation) * (inParent - _localPosition), _localScale);
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            var inParent = _localRotation * Vector3.Scale(_localScale, vector);
            return _parent is null ? inParent : _parent.TransformVector(inParent);
        }

        public Vector3 InverseTransformVector(Vector3 vector)
        {
            var inParent = _parent is null ? vector : _parent.InverseTransformVector(vector);
            return Divide(Quaternion.Inverse(_localRotation) * inParent, _localScale);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        /// <summary>Turns forward towards the point, with up as close to worldUp as it can be.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction == Vector3.zero) return;
            rotation = Quaternion.LookRotation(direction, worldUp);
        }

        /// <summary>Rotates by Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulerAngles)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulerAngles);
        }

        /// <summary>Rotates by angle degrees about an axis given in local space.</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>Takes the place, local values and children of the transform that this one replaces.</summary>
        internal void TakeOver(Transform old)
        {
            _parent = old._parent;
            if (!(_parent is null)) _parent._children[_parent._children.IndexOf(old)] = this;
            _children = old._children;
            foreach (var child in _children) child._parent = this;
            CopyLocal(old);
        }

        internal void CopyLocal(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
        }

        static Vector3 Divide(Vector3 value, Vector3 scale)
        {
            return new Vector3(
                scale.x == 0f ? 0f : value.x / scale.x,
                scale.y == 0f ? 0f : value.y / scale.y,
                scale.z == 0f ? 0f : value.z / scale.z);
        }
    }
}
