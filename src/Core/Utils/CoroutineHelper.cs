/*
 * Runs and stops coroutines on one shared singleton MonoBehaviour, so code without its own
 * component can start enumerators through it.
 */
using System.Collections;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Wrapper for coroutines
    /// </summary>
    public class CoroutineHelper : MonoSingleton<CoroutineHelper>
    {
        protected override void Init()
        {
        }

        public void Run(IEnumerator enumerator)
        {
            StartCoroutine(enumerator);
        }

        /// <summary>
        /// Stopping works only with the same enumerator object that was passed to Run.
        /// </summary>
        public void Stop(IEnumerator enumerator)
        {
            StopCoroutine(enumerator);
        }
    }
}
