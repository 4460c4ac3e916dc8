// Stand-in for UnityEngine.Events (the Unity engine): events with listeners, as Button.onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        public void RemoveAllListeners()
        {
            m_calls.Clear();
        }

        internal readonly List<Delegate> m_calls = new List<Delegate>();

        /// <summary>
        /// Instantiate's copy: a listener on an object of the cloned hierarchy is bound to that
        /// object's clone, as Unity does for listeners set in the scene.
        /// </summary>
        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate call in m_calls)
            {
                copy.m_calls.Add(call.Target != null && map.TryGetValue(call.Target, out object target)
                    ? Delegate.CreateDelegate(call.GetType(), target, call.Method) : call);
            }
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityEngine.Events.UnityAction call)
        {
            m_calls.Add(call);
        }

        public void RemoveListener(UnityEngine.Events.UnityAction call)
        {
            m_calls.Remove(call);
        }

        /// <summary>Calls every listener in the order they were added.</summary>
        public void Invoke()
        {
            foreach (Delegate call in m_calls.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityEngine.Events.UnityAction<T0> call)
        {
            m_calls.Add(call);
        }

        public void RemoveListener(UnityEngine.Events.UnityAction<T0> call)
        {
            m_calls.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in m_calls.ToArray())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
