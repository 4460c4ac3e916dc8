// Stand-in for UnityEngine (the Unity engine): a GameObject with its active state, components and transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its components in a list whose first entry is the transform, and walks the transform
    /// tree depth first for lookups, activation refreshes and destruction. Awake, OnEnable and
    /// OnDisable are driven by the behaviours' own Refresh, which SetActive, AddComponent and
    /// destruction all call. Unlike Unity, where a new GameObject gets a plain Transform, the
    /// constructor attaches a RectTransform to every object.
    /// </summary>
    public class GameObject : UnityEngine.Object
    {
        #region Public Members

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>A new active GameObject at the root, with a RectTransform as its transform.</summary>
        public GameObject(string name)
        {
            m_name = name;
            Attach(new RectTransform());
            Host.s_objects.Add(this);
        }

        public UnityEngine.GameObject gameObject { get { return this; } }

        public UnityEngine.Transform transform { get { return (Transform)m_components[0]; } }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.m_parent;
                return m_activeSelf && !m_dying && !m_destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Runs Awake on first activation and OnEnable/OnDisable on every behaviour below whose
        /// activeInHierarchy changes; deactivation stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                RefreshTree();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>Depth first over this object and its children; only active ones unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            foreach (GameObject go in Tree())
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component component in go.m_components)
                    {
                        if (component is T found)
                        {
                            result.Add(found);
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>Adds the component; a MonoBehaviour gets Awake (and OnEnable) at once when the object is active.</summary>
        public T AddComponent<T>() where T : UnityEngine.Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            (component as MonoBehaviour)?.Refresh();
            return component;
        }

        /// <summary>Calls the named method (no arguments) on every script of this object, e.g. "OnMouseDown" for a tap.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in m_components.ToArray())
            {
                (component as MonoBehaviour)?.Send(methodName);
            }
        }

        #endregion

        #region Internal Members

        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dying;

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.s_behaviours.Add(behaviour);
            }
        }

        /// <summary>This object and all below it, depth first.</summary>
        internal List<GameObject> Tree()
        {
            var result = new List<GameObject>();
            AddTree(result);
            return result;
        }

        internal void RefreshTree()
        {
            foreach (GameObject go in Tree())
            {
                foreach (Component component in go.m_components.ToArray())
                {
                    (component as MonoBehaviour)?.Refresh();
                }
            }
        }

        internal void DestroyTree()
        {
            List<GameObject> tree = Tree();
            foreach (GameObject go in tree)
            {
                go.m_dying = true;
            }
            RefreshTree();
            foreach (GameObject go in tree)
            {
                foreach (Component component in go.m_components.ToArray())
                {
                    (component as MonoBehaviour)?.SendDestroy();
                }
            }
            transform.Reparent(null, false);
            foreach (GameObject go in tree)
            {
                go.m_destroyed = true;
                Host.s_objects.Remove(go);
                foreach (Component component in go.m_components)
                {
                    component.m_destroyed = true;
                    if (component is MonoBehaviour behaviour)
                    {
                        Host.s_behaviours.Remove(behaviour);
                    }
                }
            }
        }

        #endregion

        #region Private Members

        private void AddTree(List<GameObject> result)
        {
            result.Add(this);
            foreach (Transform child in transform.m_children)
            {
                child.gameObject.AddTree(result);
            }
        }

        #endregion
    }
}
