// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world placement, and
// the rect of a UI element from its size, anchors and pivot.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parent and child links and the local position, rotation and scale of each object,
    /// and derives world values by walking up the parents. RectTransform works out its rect and
    /// anchored position from the parent's rect, its anchors, its pivot and sizeDelta.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }
        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 p = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Divide(scale.x, p.x), Divide(scale.y, p.y), Divide(scale.z, p.z));
            }
            if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivated(gameObject);
            if (!wasActive && gameObject.activeInHierarchy) Engine.Awaken(gameObject);
            if (this is RectTransform) Engine.DimensionsChanged(this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex() => parentTransform == null ? Engine.SceneObjects().FindAll(g => g.transform.parent == null).IndexOf(gameObject) : parentTransform.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its order here, unlike Unity, which reorders root objects among
            // the scene's roots.
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Enumerates the children by index, so reordering them inside foreach does not throw.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        internal void BecomeRect()
        {
            var rect = new RectTransform { go = go, localPosition = localPosition, localRotation = localRotation, localScale = localScale, parentTransform = parentTransform, children = children };
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            foreach (Transform c in children) c.parentTransform = rect;
            go.components[0] = rect;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), size = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get => min; set { min = value; Engine.DimensionsChanged(this); } }
        public Vector2 anchorMax { get => max; set { max = value; Engine.DimensionsChanged(this); } }
        public Vector2 sizeDelta { get => size; set { size = value; Engine.DimensionsChanged(this); } }

        Rect ParentRect => parentTransform is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorReference
        {
            get
            {
                Rect p = ParentRect;
                Vector2 a = min + Vector2.Scale(max - min, pivot);
                return p.min + Vector2.Scale(p.size, a);
            }
        }
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference;
            set { Vector2 p = AnchorReference + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = Vector2.Scale(ParentRect.size, max - min) + size;
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(size, pivot);
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta = size - offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(size, Vector2.one - pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta = size + offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            int i = (int)axis;
            Vector2 s = size;
            float parentSize = i == 0 ? ParentRect.width : ParentRect.height;
            float stretch = i == 0 ? max.x - min.x : max.y - min.y;
            if (i == 0) s.x = value - parentSize * stretch; else s.y = value - parentSize * stretch;
            sizeDelta = s;
        }
    }
}
