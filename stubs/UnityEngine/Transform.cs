// Stand-in for Unity's Transform and RectTransform: parent and children, paths, and positions that follow the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal void CopyFrom(Transform t) {
            m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale;
            _parent = t._parent; children.AddRange(t.children);
            if (_parent != null) _parent.children[_parent.children.IndexOf(t)] = this;
            foreach (var c in children) c._parent = this;
        }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => _parent == null ? Engine.roots.IndexOf(gameObject) : _parent.children.IndexOf(this);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.SelectMany(c => c.Descendants()));

        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true) {
            Vector3 world = position;
            Quaternion rot = rotation;
            bool before = gameObject.activeInHierarchy;
            SetParentInternal(newParent);
            // Only position and rotation are kept; Unity also changes localScale so the world
            // scale stays, which this stub leaves as it was.
            if (worldPositionStays) { position = world; rotation = rot; }
            Engine.ActiveChanged(gameObject, before);
        }

        internal void SetParentInternal(Transform newParent) {
            Transform old = _parent;
            if (old != null) old.children.Remove(this); else Engine.roots.Remove(gameObject);
            _parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.isAsset && !Cloner.building) Engine.roots.Add(gameObject);
            if (old != null) Engine.ChildrenChanged(old);
            if (newParent != null) Engine.ChildrenChanged(newParent);
        }
        internal void Detach() {
            if (_parent != null) { _parent.children.Remove(this); Engine.ChildrenChanged(_parent); _parent = null; }
            else Engine.roots.Remove(gameObject);
        }

        internal Vector3 lossyScale => _parent == null ? m_LocalScale : Vector3.Scale(_parent.lossyScale, m_LocalScale);
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 position {
            get => _parent == null ? m_LocalPosition : _parent.position + _parent.rotation.Rotate(Vector3.Scale(_parent.lossyScale, m_LocalPosition));
            set {
                if (_parent == null) { m_LocalPosition = value; return; }
                // Only the parent's z angle is undone, so a parent turned about x or y gives other
                // local positions than Unity, which uses the full inverse rotation.
                Vector3 d = Quaternion.Euler(0, 0, -_parent.rotation.euler.z).Rotate(value - _parent.position);
                Vector3 s = _parent.lossyScale;
                m_LocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Quaternion rotation {
            get => _parent == null ? m_LocalRotation : _parent.rotation * m_LocalRotation;
            // Subtracts Euler angles where Unity multiplies by the parent's inverse rotation; the
            // two agree only for turns about z.
            set => m_LocalRotation = _parent == null ? value : Quaternion.Euler(value.euler - _parent.rotation.euler);
        }
    }

    public sealed class RectTransform : Transform {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
