// Stand-in for Unity's UnityEngine.Transform: the parent/child hierarchy with local and world position,
// rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Transform, this class does not implement IEnumerable, so foreach over a
    /// transform's children does not compile; walk them with childCount and GetChild.
    /// </summary>
    public class Transform : Component
    {
        [SerializeField] internal Vector3 _LocalPosition;
        [SerializeField] internal Quaternion _LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 _LocalScale = Vector3.one;
        internal Transform _Parent;
        internal readonly List<Transform> _Children = new List<Transform>();

        public Vector3 localPosition { get => _LocalPosition; set => _LocalPosition = value; }
        public Quaternion localRotation { get => _LocalRotation; set => _LocalRotation = value; }
        public Vector3 localScale { get => _LocalScale; set => _LocalScale = value; }

        public Vector3 position
        {
            get => (object)_Parent == null ? _LocalPosition : _Parent.TransformPoint(_LocalPosition);
            set => _LocalPosition = (object)_Parent == null ? value : _Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => (object)_Parent == null ? _LocalRotation : _Parent.rotation * _LocalRotation;
            set => _LocalRotation = (object)_Parent == null ? value : Quaternion.Inverse(_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the scales component by component and ignores rotation, whereas Unity's
        /// lossyScale also takes in the parents' rotation, so the results can differ under a
        /// rotated, unevenly scaled parent.
        /// </summary>
        public Vector3 lossyScale => (object)_Parent == null ? _LocalScale : Vector3.Scale(_Parent.lossyScale, _LocalScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = _LocalPosition + _LocalRotation * Vector3.Scale(_LocalScale, p);
            return (object)_Parent == null ? v : _Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(_LocalRotation) * (((object)_Parent == null ? p : _Parent.InverseTransformPoint(p)) - _LocalPosition);
            return Vector3.Scale(v, Inverse(_LocalScale));
        }

        static Vector3 Inverse(Vector3 s) => new Vector3(s.x == 0f ? 0f : 1f / s.x, s.y == 0f ? 0f : 1f / s.y, s.z == 0f ? 0f : 1f / s.z);

        public Transform parent { get => _Parent; set => SetParent(value); }

        public Transform root
        {
            get
            {
                var t = this;
                while ((object)t._Parent != null) t = t._Parent;
                return t;
            }
        }

        public int childCount => _Children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => _Children[index];

        // A child by name, or by a path of names separated by '/'.
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t._Children) if (c._GameObject._Name == part) { next = c; break; }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; (object)t != null; t = t._Parent) if (ReferenceEquals(t, parent)) return true;
            return false;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _Parent)) return;
            if ((object)parent != null && parent.IsChildOf(this))
            {
                Debug.LogError("A transform cannot be made a child of itself or of its children.");
                return;
            }
            Vector3 p = position, s = lossyScale;
            var r = rotation;
            Attach(parent);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                _LocalScale = (object)parent == null ? s : Vector3.Scale(s, Inverse(parent.lossyScale));
            }
            EngineHost.RefreshTree(_GameObject);
        }

        internal void Attach(Transform parent)
        {
            _Parent?._Children.Remove(this);
            _Parent = parent;
            parent?._Children.Add(this);
        }

        // Hands place, parent and children over to the transform that replaces this one.
        internal void MoveTo(Transform to)
        {
            to._LocalPosition = _LocalPosition;
            to._LocalRotation = _LocalRotation;
            to._LocalScale = _LocalScale;
            to._Parent = _Parent;
            if ((object)_Parent != null) _Parent._Children[_Parent._Children.IndexOf(this)] = to;
            foreach (var c in _Children) c._Parent = to;
            to._Children.AddRange(_Children);
            _Children.Clear();
            _Parent = null;
            _Destroyed = true;
        }
    }
}
