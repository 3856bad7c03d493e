// Stand-in for Unity's Transform and RectTransform: a parent hierarchy with sibling order and
// positions (no rotation). Every GameObject of the stand-in carries a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 localPos;
        [SerializeField] Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return Children.Count; } }

        public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Vector3 localScale { get { return scale; } set { scale = value; } }

        public Vector3 position
        {
            // Unity's world position also applies each parent's scale and rotation; this stub only
            // adds the parents' positions.
            get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
            set { localPos = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null) parentTransform.Children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.Children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.InScene && wasActive != gameObject.activeInHierarchy)
                EngineHost.ActivationChanged(gameObject, gameObject.activeInHierarchy);
        }

        internal void DetachFromParent()
        {
            if (parentTransform != null) parentTransform.Children.Remove(this);
            parentTransform = null;
        }

        List<Transform> Siblings { get { return parentTransform != null ? parentTransform.Children : null; } }

        /// <summary>
        /// Unity gives a root its index among the scene's roots; this stub returns 0.
        /// </summary>
        public int GetSiblingIndex() { return Siblings == null ? 0 : Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (Siblings == null) return;
            Siblings.Remove(this);
            Siblings.Insert(Mathf.Clamp(index, 0, Siblings.Count), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    /// <summary>
    /// The anchored position is the local position; the rect is sizeDelta around a centred pivot.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 size;

        public Vector2 sizeDelta { get { return size; } set { size = value; } }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        /// <summary>
        /// Unity derives these from the anchors and the rect; here they are plain stored values.
        /// </summary>
        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
    }
}
