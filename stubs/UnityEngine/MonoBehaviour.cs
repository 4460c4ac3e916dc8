// Stand-in for UnityEngine (the Unity engine): the base of scripts, with Unity's messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : UnityEngine.Behaviour
    {
        #region Public Members

        /// <summary>
        /// Runs the routine at once up to its first yield, then once a frame after Update. On an
        /// inactive GameObject nothing runs and null is returned, as Unity does.
        /// </summary>
        public UnityEngine.Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Coroutine.s_running.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        /// <summary>Stops the coroutine started with this very IEnumerator.</summary>
        public void StopCoroutine(System.Collections.IEnumerator routine)
        {
            foreach (Coroutine coroutine in Coroutine.s_running)
            {
                if (coroutine.m_owner == this && coroutine.m_routine == routine)
                {
                    coroutine.m_done = true;
                }
            }
        }

        public void StopCoroutine(UnityEngine.Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Coroutine.s_running)
            {
                if (coroutine.m_owner == this)
                {
                    coroutine.m_done = true;
                }
            }
        }

        #endregion

        #region Internal Members

        internal bool m_awake;
        internal bool m_onEnabled;
        internal bool m_started;
        internal bool m_dying;

        /// <summary>
        /// Brings the messages in line with the current state: Awake on first activation, then
        /// OnEnable or OnDisable when "active and enabled" changed. Inactive stops coroutines.
        /// </summary>
        internal void Refresh()
        {
            if (!m_awake)
            {
                if (!IsActive())
                {
                    return;
                }
                m_awake = true;
                Send("Awake");
            }
            bool on = IsActive() && m_enabled;
            if (on != m_onEnabled)
            {
                m_onEnabled = on;
                Send(on ? "OnEnable" : "OnDisable");
            }
            if (!IsActive())
            {
                StopAllCoroutines();
            }
        }

        internal void SendDestroy()
        {
            if (m_awake && !m_destroyed)
            {
                m_awake = false;
                Send("OnDestroy");
            }
        }

        /// <summary>Calls a Unity message by name if the script declares it, whatever its access modifier.</summary>
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = FindMessage(GetType(), message, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        #endregion

        #region Private Members

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_messages = new Dictionary<(Type, string, int), MethodInfo>();

        private bool IsActive()
        {
            return !m_dying && m_gameObject != null && m_gameObject.activeInHierarchy;
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            if (!s_messages.TryGetValue((type, message, argCount), out MethodInfo found))
            {
                Type[] args = argCount == 0 ? Type.EmptyTypes : new[] { typeof(bool) };
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                }
                s_messages[(type, message, argCount)] = found;
            }
            return found;
        }

        #endregion
    }
}
