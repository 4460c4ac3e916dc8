using System.Collections;
using System.Collections.Generic;

namespace Core.Analytics
{
    /// <summary>
    /// Sends analytics events to every provider (Facebook, Tenjin, DeltaDNA, Apteligent). The
    /// providers are created and their sessions started on first use; parameters reach them as a
    /// Hashtable of name to value (null when the event has none).
    /// </summary>
    public static class Dispatcher
    {
        private static readonly List<Provider> s_providers = new List<Provider>
        {
            new FacebookProvider(), new TenjinProvider(), new DeltaDNAProvider(), new ApteligentProvider(),
        };

        static Dispatcher()
        {
            foreach (Provider provider in s_providers)
            {
                provider.StartSession();
            }
        }

        public class Param
        {
            public string name;
            public object value;

            public Param()
            {
            }

            public Param(string name, object value)
            {
                this.name = name;
                this.value = value;
            }
        }

        #region Public Methods

        public static void SendEvent(string eventName, string paramName, object paramValue)
        {
            SendEvent(eventName, new Param(paramName, paramValue));
        }

        public static void SendEvent(string eventName, params Param[] parameters)
        {
            Hashtable table = null;
            if (parameters != null && parameters.Length > 0)
            {
                table = new Hashtable();
                foreach (Param param in parameters)
                {
                    table[param.name] = param.value;
                }
            }
            foreach (Provider provider in s_providers)
            {
                provider.LogEvent(eventName, table);
            }
        }

        #endregion
    }
}
