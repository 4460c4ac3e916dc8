/*
 * Forwards analytics events to the Facebook SDK's app event log under the provider name
 * "Facebook". Only ad events and plain events are sent, and only while FB.IsInitialized is true;
 * before that they are dropped, not queued. The session, error and timed-event overrides are
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;
using UnityEngine;

namespace Core.Analytics
{
    public class FacebookProvider : Provider
    {
        public const string NAME = "Facebook";

        public FacebookProvider()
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
            // Ad events never carry parameters, so only the event name reaches Facebook.
            if (FB.IsInitialized)
            {
                FB.LogAppEvent(eventName);
            }
            else
            {
                return;
            }
        }

        protected override void LogEventInternal(string eventName, Hashtable parameters)
        {
            if (FB.IsInitialized)
            {
                if (parameters != null)
                {
                    try
                    {
                        // FB.LogAppEvent takes a Dictionary<string, object>, so the Hashtable is
                        // copied into one, with each key turned into its string form.
                        Dictionary<string, object> facebookParams = new Dictionary<string, object>();

                        foreach (DictionaryEntry parameter in parameters)
                        {
                            // Add throws on a repeated key. For example, an int key 5 and a string
                            // key "5" both become "5", and the catch below then logs the event
                            // with no parameters at all.
                            facebookParams.Add(parameter.Key.ToString(), parameter.Value);
                        }

                        // The null second argument means no value to sum is sent with the event.
                        FB.LogAppEvent(eventName, null, facebookParams);
                    }
                    catch
                    {
                        FB.LogAppEvent(eventName);
                    }
                }
                else
                {
                    FB.LogAppEvent(eventName);
                }
            }
            else
            {
                return;
            }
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
