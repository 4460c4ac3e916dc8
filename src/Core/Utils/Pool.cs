using System.Collections.Generic;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Reusable copies of a prefab, kept inactive under parent until taken. When all are in use a
    /// pool that can grow makes another copy; one that cannot hands out null.
    /// </summary>
    public class Pool
    {
        private readonly bool m_canGrow;
        private readonly Component m_prefab;
        private readonly Transform m_parent;
        private readonly Stack<Component> m_free = new Stack<Component>();

        public Pool(bool canGrow, Component prefab, int initialSize, Transform parent)
        {
            m_canGrow = canGrow;
            m_prefab = prefab;
            m_parent = parent;
            for (int i = 0; i < initialSize; i++)
            {
                ReturnElement(Object.Instantiate(m_prefab, m_parent));
            }
        }

        public T GetElement<T>() where T : Component
        {
            if (m_free.Count == 0)
            {
                if (!m_canGrow)
                {
                    return null;
                }
                ReturnElement(Object.Instantiate(m_prefab, m_parent));
            }
            Component element = m_free.Pop();
            element.gameObject.SetActive(true);
            return (T)element;
        }

        public void ReturnElement(Component element)
        {
            element.gameObject.SetActive(false);
            m_free.Push(element);
        }
    }
}
