/*
 * Holds one device settings object for the singleton, created in Init as the Android
 * implementation, and forwards country codes from a plugin callback to DeviceSettings.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Purchasing;

namespace Core.Utils
{
    public class DeviceSettingsManager : MonoSingleton<DeviceSettingsManager>
    {
        private DeviceSettings m_settings;

        public DeviceSettings Settings
        {
            get
            {
                return m_settings;
            }
        }

        protected override void Init()
        {
            // The Android implementation is created on every platform, and Settings returns null
            // until Init runs.
            m_settings = new AndroidDeviceSettings();
        }

        //called by plugin through reflection
        // ReSharper disable InconsistentNaming
        public void _OnProductLocaleFetched(string countryCode)
        {
            DeviceSettings.SendRecievedCountryCodeEvent(countryCode);
        }
    }
}
