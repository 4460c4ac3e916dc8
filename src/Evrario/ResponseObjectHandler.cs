using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    /// <summary>
    /// A server answer: {"hits": {id: document}, "order": [ids], "helpers": {TypeName: document}}.
    /// Documents are mapped to the type the caller asks for, through its AddMapping list.
    /// </summary>
    public class ResponseObjectHandler
    {
        private Hashtable m_hits;
        private string[] m_order;
        private Hashtable m_helpers;
        private Dictionary<string, object> m_objects = new Dictionary<string, object>();

        public ResponseObjectHandler(Hashtable response)
        {
            m_hits = response["hits"] as Hashtable ?? new Hashtable();
            m_helpers = response["helpers"] as Hashtable ?? new Hashtable();
            IList order = response["order"] as IList ?? new ArrayList(m_hits.Keys);
            m_order = new string[order.Count];
            for (int i = 0; i < order.Count; i++)
            {
                m_order[i] = Convert.ToString(order[i]);
            }
        }

        /// <summary>
        /// Ids of the hits, in the order the server gave.
        /// </summary>
        public string[] GetOrder()
        {
            return m_order;
        }

        public T GetHit<T>(string objectId)
        {
            return Get<T>("hit:" + objectId, m_hits[objectId] as Hashtable);
        }

        /// <summary>
        /// The hit at that place in the order, or null past the end.
        /// </summary>
        public T GetHitFromIndex<T>(int index)
        {
            return index < m_order.Length ? GetHit<T>(m_order[index]) : default(T);
        }

        /// <summary>
        /// Every hit, in order, as T; an id whose hit is not a document is passed over.
        /// </summary>
        public List<T> GetHits<T>()
        {
            List<T> hits = new List<T>();
            for (int i = 0; i < m_order.Length; i++)
            {
                T hit = GetHit<T>(m_order[i]);
                if (hit != null)
                {
                    hits.Add(hit);
                }
            }
            return hits;
        }

        /// <summary>
        /// The helper document the server sent under the type's name, or null.
        /// </summary>
        public T GetHelperObject<T>()
        {
            return Get<T>("helper:" + typeof(T).Name, m_helpers[typeof(T).Name] as Hashtable);
        }

        private T Get<T>(string key, Hashtable table)
        {
            if (table == null)
            {
                return default(T);
            }

            object obj;
            if (!m_objects.TryGetValue(key + ":" + typeof(T).FullName, out obj))
            {
                obj = ServerObjectBase.FromJson(table, typeof(T));
                m_objects[key + ":" + typeof(T).FullName] = obj;
            }
            return (T)obj;
        }
    }
}
