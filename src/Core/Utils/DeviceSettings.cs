using System;

namespace Core.Utils
{
    /// <summary>
    /// Settings reported by the device's platform plugin.
    /// </summary>
    public abstract class DeviceSettings
    {
        /// <summary>
        /// Raised with the store's country code when the plugin reports it.
        /// </summary>
        public static event Action<string> RecievedCountryCode;

        /// <summary>
        /// The last country code reported, or null before any.
        /// </summary>
        public static string CountryCode { get; private set; }

        public static void SendRecievedCountryCodeEvent(string countryCode)
        {
            CountryCode = countryCode;
            if (RecievedCountryCode != null)
            {
                RecievedCountryCode(countryCode);
            }
        }
    }
}
