/*
 * Registers an analytics Provider under the name "Apteligent", which the constructor stores in
 * m_providerName. Every override here (session start, flush, ad events, plain events, error events
 * and timed events) has an empty body, so logging through this provider adds nothing beyond what
 * the Provider base does.
 */
using System.Collections;

namespace Core.Analytics
{
    public class ApteligentProvider : Provider
    {
        private const string NAME = "Apteligent";

        public ApteligentProvider()
        {
            m_providerName = NAME;
        }

        public override void StartSession()
        {
        }

        public override void FlushSession()
        {
        }

        protected override void LogAdEventInternal(string eventName)
        {
        }

        protected override void LogEventInternal(string eventName, Hashtable parameters)
        {
        }

        protected override void LogErrorEventInternal(string eventName, string errorDescription)
        {
        }

        protected override void StartTimedEventInternal(string eventName, Hashtable parameters)
        {
        }

        protected override void StopTimedEventInternal(string eventName)
        {
        }
    }
}
