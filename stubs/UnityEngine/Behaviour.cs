// Stand-in for UnityEngine (the Unity engine): a component that can be enabled and disabled.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : UnityEngine.Component
    {
        /// <summary>Toggling it on a MonoBehaviour sends OnEnable/OnDisable while its GameObject is active.</summary>
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    (this as MonoBehaviour)?.Refresh();
                }
            }
        }

        internal bool m_enabled = true;
    }
}
