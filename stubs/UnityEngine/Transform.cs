// Stand-in for Unity's Transform (UnityEngine): parent/children and local/world position, rotation and scale; nothing is rendered.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        public Vector3 localEulerAngles {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale {
            // This is just the component-wise product of local scales up the chain. Unity's value
            // also reflects rotations between levels, so the two differ for a rotated child under
            // a parent with non-uniform scale.
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Matrix4x4 worldToLocalMatrix {
            get {
                var o = InverseTransformPoint(Vector3.zero);
                return Matrix4x4.Affine(InverseTransformPoint(Vector3.right) - o, InverseTransformPoint(Vector3.up) - o,
                    InverseTransformPoint(Vector3.forward) - o, o);
            }
        }

        public Vector3 TransformPoint(Vector3 p) {
            var v = _localRotation * Vector3.Scale(_localScale, p) + _localPosition;
            return _parent == null ? v : _parent.TransformPoint(v);
        }


        public Vector3 InverseTransformPoint(Vector3 p) {
            var v = _parent == null ? p : _parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(_localRotation) * (v - _localPosition);
            return Divide(v, _localScale);
        }



        private static Vector3 Divide(Vector3 v, Vector3 s) {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }


        public Transform parent {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return _children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == _parent) { return; }
            var go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent != null) { _parent._children.Remove(this); }
            _parent = p;
            if (p != null) { p._children.Add(this); }
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                _localScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
            // Only the active state is propagated. Unity also sends OnTransformParentChanged and
            // OnTransformChildrenChanged, which this stub never sends.
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive) { Lifecycle.PropagateActive(go, nowActive); }
        }

        internal void RemoveChild(Transform child) {
            _children.Remove(child);
            child._parent = null;
        }

        /// <summary>Links under a parent with no messages and the local values kept (Instantiate).</summary>
        internal void LinkParent(Transform p) {
            _parent = p;
            p._children.Add(this);
        }

        internal Transform[] ChildrenSnapshot() { return _children.ToArray(); }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException, not the
        /// UnityException that Unity raises for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return _children[index]; }

        /// <summary>A direct child of that name, or a path of names ("a/b").</summary>
        public Transform Find(string n) {
            var parts = n.Split('/');
            var current = this;
            foreach (var part in parts) {
                Transform next = null;
                foreach (var c in current._children) {
                    if (c.gameObject.name == part) { next = c; break; }
                }
                if (next == null) { return null; }
                current = next;
            }
            return current;
        }



        public bool IsChildOf(Transform p) {
            for (var t = this; t != null; t = t._parent) {
                if (t == p) { return true; }
            }
            return false;
        }

        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
    }
}
