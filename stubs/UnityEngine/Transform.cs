// Stand-in for the Unity engine (UnityEngine): Transform hierarchy and RectTransform; rotation kept as Euler angles and not applied to positions; not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, scale and rotation in a hierarchy. World position = parent's world position + parent's world scale x local position.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Vector3 m_localScale = Vector3.one;
        internal Vector3 m_localEuler;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_parent != null)
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>worldPositionStays keeps the world position, scale and rotation; otherwise the local values are kept.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && p.m_destroyed)
            {
                p = null;
            }
            if (ReferenceEquals(p, m_parent))
            {
                return;
            }
            for (Transform a = p; (object)a != null; a = a.m_parent)
            {
                if (ReferenceEquals(a, this))
                {
                    return;
                }
            }
            Vector3 pos = position, scale = lossyScale, euler = WorldEuler;
            GameObject go = m_gameObject;
            bool before = go.activeInHierarchy;
            if ((object)m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            if ((object)p != null)
            {
                p.m_children.Add(this);
                if (p.m_gameObject.m_dormant)
                {
                    Lifecycle.MakeDormant(this);
                }
            }
            if (worldPositionStays)
            {
                position = pos;
                Vector3 ps = (object)p != null ? p.lossyScale : Vector3.one;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                WorldEuler = euler;
            }
            bool after = go.activeInHierarchy;
            if (!before && after)
            {
                Lifecycle.Activate(go);
            }
            else if (before && !after)
            {
                Lifecycle.Deactivate(go);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get
            {
                if ((object)m_parent == null)
                {
                    return m_localPosition;
                }
                return m_parent.position + Vector3.Scale(m_parent.lossyScale, m_localPosition);
            }
            set
            {
                if ((object)m_parent == null)
                {
                    m_localPosition = value;
                    return;
                }
                Vector3 d = value - m_parent.position;
                Vector3 s = m_parent.lossyScale;
                m_localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)m_parent == null)
                {
                    return m_localScale;
                }
                return Vector3.Scale(m_parent.lossyScale, m_localScale);
            }
        }

        private Vector3 WorldEuler
        {
            // World Euler angles here are the parent's angles plus the local ones, added axis by
            // axis. Unity composes the rotations as quaternions, so nested turns about different
            // axes can give other angles there.
            get { return (object)m_parent == null ? m_localEuler : m_parent.WorldEuler + m_localEuler; }
            set { m_localEuler = (object)m_parent == null ? value : value - m_parent.WorldEuler; }
        }

        public Vector3 localEulerAngles
        {
            get { return Quaternion.Normalize(m_localEuler); }
            set { m_localEuler = value; }
        }

        public Vector3 eulerAngles
        {
            get { return Quaternion.Normalize(WorldEuler); }
            set { WorldEuler = value; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(m_localEuler); }
            set { m_localEuler = value.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(WorldEuler); }
            set { WorldEuler = value.eulerAngles; }
        }

        public void Rotate(Vector3 eulers)
        {
            // Rotate only adds to the local Euler values. Unity's Rotate multiplies the local
            // rotation by the turn in the object's own space, which gives a different result once
            // more than one axis is turned.
            m_localEuler += eulers;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(m_children).GetEnumerator();
        }
    }

    /// <summary>A UI transform: anchoredPosition is the local x, y; sizeDelta is kept.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        internal RectTransform()
        {
        }

        /// <summary>
        /// Unity measures anchoredPosition from the anchors, with the pivot taken into account. In
        /// this stub it is plainly the local x and y, so anchors and pivot have no effect.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }
    }
}
