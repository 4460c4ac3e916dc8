using System;
using System.Collections;
using System.Collections.Generic;

namespace Core.Analytics
{
    public abstract class Provider
    {
        protected string m_providerName;
        public abstract void StartSession();
        public abstract void FlushSession();
        protected abstract void LogAdEventInternal(string eventName);
        protected abstract void LogEventInternal(string eventName, System.Collections.Hashtable parameters);
        protected abstract void LogErrorEventInternal(string eventName, string errorDescription);
        protected abstract void StartTimedEventInternal(string eventName, System.Collections.Hashtable parameters);
        protected abstract void StopTimedEventInternal(string eventName);
    }
}
