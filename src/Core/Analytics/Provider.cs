using System.Collections;

namespace Core.Analytics
{
    /// <summary>
    /// An analytics service. The Dispatcher starts its session and hands it every event; each
    /// provider sets m_providerName and forwards to its service in the Internal methods.
    /// </summary>
    public abstract class Provider
    {
        protected string m_providerName;

        public string GetName()
        {
            return m_providerName;
        }

        public abstract void StartSession();
        public abstract void FlushSession();

        public void LogEvent(string eventName, Hashtable parameters)
        {
            LogEventInternal(eventName, parameters);
        }

        protected abstract void LogAdEventInternal(string eventName);
        protected abstract void LogEventInternal(string eventName, Hashtable parameters);
        protected abstract void LogErrorEventInternal(string eventName, string errorDescription);
        protected abstract void StartTimedEventInternal(string eventName, Hashtable parameters);
        protected abstract void StopTimedEventInternal(string eventName);
    }
}
