// Stand-in for UnityEngine (the Unity engine): position, scale and the parent/child hierarchy (no rotation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : UnityEngine.Component
    {
        #region Public Members

        /// <summary>World position: the parent's position plus the local position scaled by the parent's scale.</summary>
        public UnityEngine.Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.position + Mul(m_parent.lossyScale, m_localPosition); }
            set { m_localPosition = m_parent == null ? value : Div(value - m_parent.position, m_parent.lossyScale); }
        }

        public UnityEngine.Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public UnityEngine.Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public UnityEngine.Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Mul(m_parent.lossyScale, m_localScale); }
        }

        public UnityEngine.Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_children.Count; } }

        public UnityEngine.Transform GetChild(int index)
        {
            // An index out of range throws List's ArgumentOutOfRangeException here, whereas Unity
            // throws a UnityException.
            return m_children[index];
        }

        public void SetParent(UnityEngine.Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>Moves under the new parent (last child); activeInHierarchy changes send their messages.</summary>
        public void SetParent(UnityEngine.Transform parent, bool worldPositionStays)
        {
            // Nothing stops a transform from being parented to itself or to one of its own
            // children here, whereas Unity refuses such a parent.
            Reparent(parent, worldPositionStays);
            m_gameObject.RefreshTree();
        }

        public void SetSiblingIndex(int index)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent.m_children.Insert(Math.Clamp(index, 0, m_parent.m_children.Count), this);
            }
        }

        public UnityEngine.Vector3 InverseTransformPoint(UnityEngine.Vector3 position)
        {
            return Div(position - this.position, lossyScale);
        }

        #endregion

        #region Internal Members

        internal readonly List<Transform> m_children = new List<Transform>();
        internal Transform m_parent;

        internal void Reparent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            m_parent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                m_localScale = m_parent == null ? worldScale : Div(worldScale, m_parent.lossyScale);
            }
        }

        /// <summary>Takes the other's local (or world) position and scale, and its rect for a RectTransform.</summary>
        internal virtual void CopyFrom(Transform other, bool world)
        {
            m_localPosition = world ? other.position : other.m_localPosition;
            m_localScale = world ? other.lossyScale : other.m_localScale;
        }

        #endregion

        #region Private Members

        private Vector3 m_localPosition;
        private Vector3 m_localScale = Vector3.one;

        private static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        #endregion
    }
}
