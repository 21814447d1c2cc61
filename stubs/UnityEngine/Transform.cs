// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform.
// Plain: a child's world position is its parent's plus its local offset; rotation composes, scale does not.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the tree in parentField and children, and holds top-level objects in Engine.roots.
    /// SetParent moves an object between the two and wakes or stops its behaviours when its active
    /// state in the hierarchy changes.
    /// </summary>
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public override Transform transform => this;
        public Transform parent { get => parentField; set => SetParent(value); }
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 position
        {
            get => parentField == null ? local : parentField.position + local;
            set => local = parentField == null ? value : value - parentField.position;
        }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Quaternion rotation
        {
            get => parentField == null ? localRot : parentField.rotation * localRot;
            set => localRot = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Quaternion worldRot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentField != null) parentField.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentField = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) { position = world; rotation = worldRot; }
            bool now = gameObject.activeInHierarchy;
            if (was != now)
                foreach (var b in Engine.BehavioursIn(gameObject))
                    if (now) Engine.Activate(b); else Engine.Deactivate(b);
        }

        public int GetSiblingIndex() => parentField == null ? Engine.roots.IndexOf(gameObject) : parentField.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // Top-level objects keep their order here, whereas Unity reorders them in the scene.
            if (parentField == null) return;
            var list = parentField.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public bool IsChildOf(Transform p) => this == p || (parentField != null && parentField.IsChildOf(p));

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        /// <summary>
        /// relativeTo is ignored and the turn is always in local space, unlike Unity with
        /// Space.World.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => localRotation = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
        /// <summary>
        /// Only adds the position here, while Unity also applies the transform's rotation and
        /// scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + p;
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;

        internal virtual void CopyFrom(Transform other)
        {
            local = other.local;
            localRot = other.localRot;
            localScale = other.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Built from sizeDelta and pivot alone, while Unity also uses the anchors and the parent's
        /// size.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size) =>
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        public enum Axis { Horizontal, Vertical }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) { sizeDelta = r.sizeDelta; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; }
        }
    }
}
