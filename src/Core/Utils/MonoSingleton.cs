using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// One live instance of T. Instance returns the instance placed in the scene, or creates one on
    /// its own GameObject when there is none (or it was destroyed). The instance whose Awake runs
    /// last becomes Instance. Init runs once per instance, before the rest of the subclass's Awake.
    /// </summary>
    public abstract class MonoSingleton<T> : BaseBehaviour where T : MonoSingleton<T>
    {
        private static T s_instance;

        private bool m_initialised;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>().Register();
                }
                return s_instance;
            }
        }

        protected abstract void Init();

        /// <summary>
        /// Instance as the subclass TSub; when the live instance is none or not a TSub, a new TSub
        /// is created and becomes Instance.
        /// </summary>
        protected static TSub GetTypedInstance<TSub>() where TSub : T
        {
            if (s_instance == null || !(s_instance is TSub))
            {
                new GameObject(typeof(TSub).Name).AddComponent<TSub>().Register();
            }
            return s_instance as TSub;
        }

        protected override void Awake()
        {
            base.Awake();
            Register();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (ReferenceEquals(s_instance, this))
            {
                s_instance = null;
            }
        }

        private void Register()
        {
            s_instance = (T)this;
            if (!m_initialised)
            {
                m_initialised = true;
                Init();
            }
        }
    }
}
