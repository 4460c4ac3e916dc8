using Core.Utils;
using Evrario.Utils;
using Kanga.Utils;

namespace Evrario
{
    /// <summary>
    /// Holds the remote game settings: fetched at start (kept on disk, so a cached copy arrives
    /// first) and again for a new or swapped player. Each arrival raises
    /// KangaEvents.GameSettingsUpdated and EvrarioEvents.GameSettingsUpdated. Until the first
    /// arrival GetGameSettings gives settings as constructed (never null).
    /// </summary>
    public class GameSettingsManager : MonoSingleton<GameSettingsManager>
    {
        private const string ENDPOINT = "game_settings";

        private LanneVik.GameSettings m_gameSettings;

        #region Initialize

        protected override void Init()
        {
            m_gameSettings = ReadGameSettings(null);
            RequestGameSettings();
        }

        protected override void Awake()
        {
            base.Awake();

            EvrarioEvents.NewPlayer += HandlePlayer;
            EvrarioEvents.PlayerSwappedAccount += HandlePlayer;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            EvrarioEvents.NewPlayer -= HandlePlayer;
            EvrarioEvents.PlayerSwappedAccount -= HandlePlayer;
        }

        /// <summary>
        /// Requests made before the player existed could only use the cache.
        /// </summary>
        private void HandlePlayer(LanneVik.Player player)
        {
            RequestGameSettings();
        }

        #endregion

        public LanneVik.GameSettings GetGameSettings()
        {
            return m_gameSettings;
        }

        /// <summary>
        /// The settings in the first document of the answer, or new settings with no answer. A
        /// game reads its own subclass of the settings here.
        /// </summary>
        protected virtual LanneVik.GameSettings ReadGameSettings(ResponseObjectHandler handler)
        {
            return handler == null ? new LanneVik.GameSettings() : handler.GetHitFromIndex<LanneVik.GameSettings>(0);
        }

        private void RequestGameSettings()
        {
            Request request = new Request()
            {
                method = "GET",
                endpoint = ENDPOINT,
                cacheToDisk = true
            };

            MonoSingleton<Server>.Instance.QueueRequest(request, ENDPOINT, null, GotGameSettings, GotGameSettings);
        }

        /// <summary>
        /// Both the cached and the server's answer land here.
        /// </summary>
        private void GotGameSettings(ResponseObjectHandler handler)
        {
            m_gameSettings = ReadGameSettings(handler);

            KangaEvents.SendGameSettingsUpdatedEvent();
            EvrarioEvents.SendGameSettingsUpdatedEvent();
        }
    }
}
