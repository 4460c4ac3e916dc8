using Core;
using Core.Ads;
using Core.Audio;
using Core.Utils;
using IdleFishingServerObjects;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    /// <summary>
    /// "While you were away": offers what the fishermen earned while the game was closed or in
    /// the background, at least whileYouAreAwayTimes.minTime and counted up to maxTime. The time
    /// away runs from the last frame played, kept in epoch ms under "while_away_timestamp".
    /// </summary>
    public class PopupWhileAway : PopupBase
    {
        public const string PREFAB_NAME = "Prefabs/Popups/PopupWhileAway";
        private const string NO_CONNECTION_PREFAB = "Prefabs/PopUps/PopUpNoConnection";
        private const string TIMESTAMP_KEY = "while_away_timestamp";

        [SerializeField] private Text m_amountText;
        [SerializeField] private Text m_doubleAmountText;

        private static PopupWhileAway s_popup;
        private static AwayClock s_clock;

        private BigInteger m_amount = 0;

        /// <summary>
        /// Keeps the time stamp at the last frame played; it stands still from going to the
        /// background until coming back.
        /// </summary>
        private class AwayClock : MonoBehaviour
        {
            private bool m_paused;

            private void Update()
            {
                if (!m_paused)
                {
                    SaveDataManager.SetLong(TIMESTAMP_KEY, Date.GetEpochTimeMills());
                }
            }

            private void OnApplicationPause(bool paused)
            {
                Update();
                m_paused = paused;
            }
        }

        #region Public Methods

        /// <summary>
        /// Run on start (once the fishermen are restored) and on coming back from the background.
        /// An earlier popup still open gets the new earnings added.
        /// </summary>
        public static void Check()
        {
            long lastPlayed = SaveDataManager.GetLong(TIMESTAMP_KEY, 0);
            long now = Date.GetEpochTimeMills();
            SaveDataManager.SetLong(TIMESTAMP_KEY, now);
            if (s_clock == null)
            {
                s_clock = new GameObject("WhileAwayClock").AddComponent<AwayClock>();
            }

            IdleFishingGameSettings.WhileYouAreAwayTimes times = IdleFishingGameSettingsManager.Instance.GetGameSettings().whileYouAreAwayTimes;
            long timeAway = now - lastPlayed;
            if (lastPlayed <= 0 || timeAway < times.minTime)
            {
                return;
            }

            BigInteger amount = GetMoneyForTimeAway(System.Math.Min(timeAway, times.maxTime) / 1000L);
            // Double speed doubles the fishermen's earnings for the part of the time it still ran.
            if (BoostScrollView.Instance != null)
            {
                amount += GetMoneyForTimeAway(BoostScrollView.Instance.GetTimeAwayForOfflineEarning(BoostId.DOUBLE_SPEED) / 1000L);
            }
            if (amount <= 0)
            {
                return;
            }

            if (s_popup == null)
            {
                s_popup = ShowPopup<PopupWhileAway>(PREFAB_NAME);
            }
            s_popup.SetAmount(s_popup.m_amount + amount);
        }

        /// <summary>
        /// What all fishermen and prestige creatures earn in that many seconds.
        /// </summary>
        public static BigInteger GetMoneyForTimeAway(long seconds)
        {
            return MonoSingleton<FishermenManager>.Instance.GetTotalEarningsPerSecond() * seconds;
        }

        public void OnCollectPressed()
        {
            MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
            Collect(1);
        }

        /// <summary>
        /// A reward video watched to the end doubles the earnings; otherwise the popup stays.
        /// </summary>
        public void OnDoublePressed()
        {
            MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
            AdsManager ads = MonoSingleton<AdsManager>.Instance;
            if (ads.CanShowUserRequestedAd(AdLocations.LOCATION_DOUBLE_WHILE_AWAY))
            {
                ads.ShowUserRequestedAd(result =>
                {
                    if (result == AdsManager.VideoResult.Finished)
                    {
                        Collect(2);
                    }
                }, AdLocations.LOCATION_DOUBLE_WHILE_AWAY);
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowPopup<PopupNoConnection>(NO_CONNECTION_PREFAB);
            }
            else
            {
                ShowPopup<PopupNoConnection>(NO_CONNECTION_PREFAB).Init("PopupNoConnection.NoAdToShow");
            }
        }

        #endregion

        private void SetAmount(BigInteger amount)
        {
            m_amount = amount;
            m_amountText.text = "$" + Kitty.Instance.GetStringAmount(amount, m_amountText.fontSize);
            m_doubleAmountText.text = "$" + Kitty.Instance.GetStringAmount(amount * 2, m_doubleAmountText.fontSize);
        }

        private void Collect(int multiplier)
        {
            Kitty.Instance.AddToCash(m_amount * multiplier);
            s_popup = null;
            Close();
        }
    }
}
