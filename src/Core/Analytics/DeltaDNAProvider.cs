/*
 * Registers an analytics Provider under the public constant name "DeltaDNA", which the constructor
 * stores in m_providerName. Every override (session start and flush, ad, plain, error and timed
 * events) has an empty body, so routing calls here adds nothing beyond what the Provider base
 * itself does.
 */
using System.Collections;

namespace Core.Analytics
{
    public class DeltaDNAProvider : Provider
    {
        public const string NAME = "DeltaDNA";

        public DeltaDNAProvider()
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
