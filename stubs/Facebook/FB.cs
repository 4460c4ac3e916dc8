// Stand-in for Facebook.Unity (the Facebook SDK for Unity): records the app events it is given.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class FB
    {
        /// <summary>True once Init has run: the SDK is ready at once here.</summary>
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
        }

        /// <summary>Every LogAppEvent call, oldest first.</summary>
        public static IReadOnlyList<AppEvent> LoggedEvents { get { return s_loggedEvents; } }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, System.Collections.Generic.Dictionary<string, object> parameters = null)
        {
            s_loggedEvents.Add(new AppEvent(logEvent, valueToSum, parameters));
        }

        public sealed record AppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters);

        private static readonly List<AppEvent> s_loggedEvents = new List<AppEvent>();
    }
}
