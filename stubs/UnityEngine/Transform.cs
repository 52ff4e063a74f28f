// Plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position in the hierarchy. World position is the sum of the local positions; no rotation or scale.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Vector3 position { get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; } }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else GameObject.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!destroyed) GameObject.roots.Add(gameObject);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child of that name, or null.</summary>
        public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Always centred on the object and as large as sizeDelta, which in Unity holds only with a
        /// middle pivot and the anchors together.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
