using System;

namespace Kanga.Utils
{
    public static class KangaEvents
    {
        /// <summary>
        /// Raised by the settings manager when the server's game settings arrive, alongside
        /// EvrarioEvents.GameSettingsUpdated.
        /// </summary>
        public static event Action GameSettingsUpdated;
        public static void SendGameSettingsUpdatedEvent()
        {
            GameSettingsUpdated?.Invoke();
        }
    }
}
