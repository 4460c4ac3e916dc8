// Stand-in for UnityEngine (the Unity engine): a component attached to a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds its GameObject and hands the GetComponent lookups to it; unlike Unity's Component, it
    /// has no SendMessage, CompareTag or GetComponentInParent.
    /// </summary>
    public class Component : UnityEngine.Object
    {
        #region Public Members

        public UnityEngine.GameObject gameObject { get { return m_gameObject; } }

        public UnityEngine.Transform transform { get { return m_gameObject?.transform; } }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        #endregion

        #region Internal Members

        internal GameObject m_gameObject;

        /// <summary>Destroy(component): OnDisable and OnDestroy, then it leaves its GameObject.</summary>
        internal void DestroyComponent()
        {
            if (this is MonoBehaviour behaviour)
            {
                behaviour.m_dying = true;
                behaviour.Refresh();
                behaviour.SendDestroy();
                Host.s_behaviours.Remove(behaviour);
            }
            m_gameObject?.m_components.Remove(this);
            m_destroyed = true;
        }

        #endregion
    }
}
