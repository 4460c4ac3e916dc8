using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Base of the framework's behaviours. The engine calls the Unity messages below; subclasses
    /// override them and call base. OnReEnable is called on every enable after the first.
    /// </summary>
    public class BaseBehaviour : MonoBehaviour
    {
        private bool m_enabledBefore;

        #region Unity Messages

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

        protected virtual void OnEnable()
        {
            if (m_enabledBefore)
            {
                OnReEnable();
            }
            m_enabledBefore = true;
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        #endregion

        /// <summary>
        /// Called from OnEnable when the object is enabled again after having been enabled once.
        /// </summary>
        protected virtual void OnReEnable()
        {
        }
    }
}
