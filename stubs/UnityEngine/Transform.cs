/*
 * Unity engine stand-in: transforms with parents and children, world position, rotation and scale
 * through the parents; RectTransform for the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a tree of transforms in which world position, rotation and scale are built up through
    /// each parent, while RectTransform places UI rects on the fixed-size screen by the midpoint of
    /// their anchors plus their anchored position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        [NonSerialized] private Transform _parent;
        [NonSerialized] internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return Children.Count; } }
        public Transform GetChild(int index) { return Children[index]; }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        /// <summary>Keeps the world position and rotation, as Unity does by default.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            if (_parent != null) _parent.Children.Remove(this);
            _parent = parent;
            if (parent != null) parent.Children.Add(this);
            if (worldPositionStays)
            {
                position = keptPosition;
                rotation = keptRotation;
            }
            Engine.Refresh(this);
        }

        /// <summary>Links a copy into its tree before it is woken.</summary>
        internal void Link(Transform parent)
        {
            _parent = parent;
            if (parent != null) parent.Children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent.Children.Remove(this);
            _parent.Children.Add(this);
        }

        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(Children.ToArray().SelectMany(c => c.Tree())); }

        internal void CopyPlace(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            _parent = other._parent;
            if (_parent != null) _parent.Children[_parent.Children.IndexOf(other)] = this;
            Children.AddRange(other.Children);
            foreach (Transform child in Children) child._parent = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        private Vector2 _anchoredPosition;

        /// <summary>True once anchoredPosition has been set.</summary>
        public bool Placed;

        public Vector2 anchoredPosition
        {
            get { return _anchoredPosition; }
            set { _anchoredPosition = value; Placed = true; }
        }

        /// <summary>The rect's centre on the screen; a root rect (a canvas) fills the screen.</summary>
        public Vector2 ScreenCentre
        {
            get
            {
                var screen = new Vector2(Screen.width, Screen.height);
                var parentRect = parent as RectTransform;
                if (parentRect == null) return screen * 0.5f;
                Vector2 parentSize = parentRect.parent is RectTransform ? parentRect.sizeDelta : screen;
                Vector2 anchor = (anchorMin + anchorMax) * 0.5f - new Vector2(0.5f, 0.5f);
                return parentRect.ScreenCentre + new Vector2(anchor.x * parentSize.x, anchor.y * parentSize.y) + _anchoredPosition;
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point relative to the rect's centre.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub ignores the camera and always returns true, unlike Unity, which projects
            // the point through the camera and returns false when the point misses the rect's
            // plane.
            localPoint = screenPoint - rect.ScreenCentre;
            return true;
        }
    }
}
