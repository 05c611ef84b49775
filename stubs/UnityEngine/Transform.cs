// Stand-in for the Unity engine: the transform hierarchy (positions and rotations, no scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;

        public Transform parent { get => p; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.p != null) t = t.p; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform t) { for (var x = this; x != null; x = x.p) if (x == t) return true; return false; }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, p)) return;
            if (parent != null && parent.IsChildOf(this)) { Debug.LogError("Cannot parent a transform under its own child"); return; }
            var wp = position;
            var wr = rotation;
            bool was = go.Live;
            p?.children.Remove(this);
            p = parent;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            if (was != go.Live) EngineHost.Propagate(go);
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 position
        {
            get => p is null ? lp : p.TransformPoint(lp);
            set => lp = p is null ? value : p.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => p is null ? lr : p.rotation * lr;
            set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
        /// <summary>
        /// Scale plays no part here because the stub has none. Unity's TransformPoint also applies
        /// the transform's scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 v) => position + rotation * v;
        public Vector3 InverseTransformPoint(Vector3 v) => Quaternion.Inverse(rotation) * (v - position);

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) is null) return null;
            return t;
        }
    }
}
