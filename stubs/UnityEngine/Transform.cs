// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 local, scale = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        public Transform parent => parentTransform;
        internal Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.TransformPoint(local);
            set => local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        internal Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        internal Vector3 TransformPoint(Vector3 p)
        {
            var q = local + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            var q = Quaternion.Inverse(localRot) * (p - local);
            return new Vector3(Div(q.x, scale.x), Div(q.y, scale.y), Div(q.z, scale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p)
        {
            Vector3 pos = position, s = lossyScale;
            var rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
            var ps = p == null ? Vector3.one : p.lossyScale;
            scale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            if (p != null && p.gameObject.template) Engine.MakeTemplate(gameObject);
        }

        internal void Take(Transform old)
        {
            gameObject = old.gameObject;
            local = old.local; scale = old.scale; localRot = old.localRot;
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children = old.children;
            foreach (var c in children) c.parentTransform = this;
        }

        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Transform.Find also accepts
        /// slash-separated paths that reach deeper descendants.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // A root object keeps no sibling order here, so this returns without effect, while
            // Unity reorders root objects in the scene.
            if (parentTransform == null) return;
            var l = parentTransform.children;
            l.Remove(this);
            l.Insert(System.Math.Clamp(index, 0, l.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform { }
}
