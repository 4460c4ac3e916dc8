/*
 * A Provider subclass that names itself "Tenjin" in its constructor. Each of its session and
 * logging overrides has an empty body, so any call routed to it through the base Provider returns
 * without doing anything.
 */
using System.Collections;
using Evrario.Analytics;

namespace Core.Analytics
{
    public class TenjinProvider : Provider
    {
        #region Public Members

        public const string NAME = "Tenjin";

        public TenjinProvider()
        {
            // Sets the inherited provider name to NAME, the identity this provider carries on the
            // Provider base.
            m_providerName = NAME;
        }

        public override void StartSession()
        {

        }

        public override void FlushSession()
        {
                   
        }

// ------------------------------- Analytics Logging ----------------------------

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

        #endregion Public Members
    }
}
