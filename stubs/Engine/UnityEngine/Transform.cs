// Stand-in of the Unity engine (not the real Unity): Transform and RectTransform as plain values (world = parent + local).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform __parent;
        [NonSerialized] internal readonly List<Transform> __children = new List<Transform>();
        [NonSerialized] internal Vector3 __position, __euler, __scale = Vector3.one;

        public Vector3 localPosition { get { return __position; } set { __position = value; } }
        public Vector3 position
        {
            // World position is the parent's world position plus the local offset, with no parent
            // rotation or scale applied, while Unity applies both.
            get { return __parent == null ? __position : __parent.position + __position; }
            set { __position = __parent == null ? value : value - __parent.position; }
        }
        public Vector3 localScale { get { return __scale; } set { __scale = value; } }
        public Vector3 localEulerAngles { get { return __euler; } set { __euler = value; } }
        /// <summary>
        /// This reads and writes the local Euler angles without combining any parent rotation,
        /// while Unity's rotation is in world space.
        /// </summary>
        public Quaternion rotation { get { return Quaternion.Euler(__euler.x, __euler.y, __euler.z); } set { __euler = value.eulerAngles; } }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            __euler = new Vector3(pitch, yaw, 0);
        }

        public Transform parent { get { return __parent; } set { SetParent(value); } }
        public int childCount { get { return __children.Count; } }

        public Transform GetChild(int index)
        {
            while (index >= __children.Count && gameObject.__placeholder) Runtime.NewChild(this, "Child" + __children.Count);
            if (index < 0 || index >= __children.Count) throw new UnityException("Transform child out of bounds");
            return __children[index];
        }

        /// <summary>Finds a child by path ("a/b"); in a placeholder an absent child is made empty.</summary>
        public Transform Find(string n) { return __Find(n, gameObject.__placeholder); }

        internal Transform __Find(string path, bool create)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (var ch in t.__children)
                    if (ch.name == part && (found == null || !found.gameObject.__activeSelf)) found = ch;
                if (found == null && create) found = Runtime.NewChild(t, part);
                if (found == null) return null;
                t = found;
                create = create && t.gameObject.__placeholder;
            }
            return t;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            __Attach(parent);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Runtime.Activate(gameObject, !was);
        }

        internal void __Attach(Transform parent)
        {
            if (__parent != null) __parent.__children.Remove(this);
            else Runtime.roots.Remove(gameObject);
            __parent = parent;
            if (parent != null) parent.__children.Add(this);
            else if (!gameObject.__asset) Runtime.roots.Add(gameObject);
        }

        internal virtual void __CopyFrom(Transform t)
        {
            __position = t.__position;
            __euler = t.__euler;
            __scale = t.__scale;
        }

        public IEnumerator GetEnumerator() { return __children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        /// <summary>Corners bottom-left, top-left, top-right, bottom-right in world space.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Corners come from the position and a size centred on it, ignoring pivot, rotation
            // and scale, all of which Unity takes into account.
            Vector3 p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
            fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
            fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
            fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
        }

        internal override void __CopyFrom(Transform t)
        {
            base.__CopyFrom(t);
            if (t is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
