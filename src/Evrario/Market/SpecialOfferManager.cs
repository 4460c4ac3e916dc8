using System.Collections.Generic;

using Core.Utils;
using LanneVik;

namespace Evrario.Market
{
    /// <summary>
    /// Special offers at named locations of the game, from the server. An offer shows at most
    /// repeatCount times, and again only when its cooldowns since it was last shown have all
    /// passed: cooldownTimer milliseconds, cooldownSessions sessions and cooldownBoots app starts,
    /// as UseStatsManager counts them.
    /// </summary>
    public class SpecialOfferManager : MonoSingleton<SpecialOfferManager>
    {
        List<ProductSpecialOffer> m_offers = new List<ProductSpecialOffer>();

        #region Initialize

        protected override void Init()
        {
            var request = new Request()
            {
                method = "GET",
                endpoint = "special_offers",
                cacheToDisk = true,
                onlyUseCache = false
            };

            MonoSingleton<Server>.Instance.QueueRequest(request, string.Empty, error => { }, HandleOffersReceived, HandleOffersReceived);
        }

        void HandleOffersReceived(ResponseObjectHandler responseObjectHandler)
        {
            m_offers = responseObjectHandler.GetHits<ProductSpecialOffer>();
        }

        #endregion

        /// <summary>
        /// Shows the first offer that lists the location and may show now.
        /// </summary>
        public void TryShowSpecialOfferAtLocation(string location, bool showImmediately)
        {
            ProductSpecialOffer offer = m_offers.Find(candidate => System.Array.IndexOf(candidate.locations, location) >= 0 && CanShow(candidate));
            if (offer == null)
            {
                return;
            }

            string id = offer.objectID;
            SaveDataManager.SetInt(BucketSpecialOffer.SHOWN_COUNT, id, SaveDataManager.GetInt(BucketSpecialOffer.SHOWN_COUNT, id) + 1);
            SaveDataManager.SetLong(BucketSpecialOffer.SHOWN_TIMESTAMP, id, Date.GetEpochTimeMills());
            SaveDataManager.SetInt(BucketSpecialOffer.SHOWN_SESSION, id, SaveDataManager.GetInt(UseStatsManager.SESSION_COUNT));
            SaveDataManager.SetInt(BucketSpecialOffer.SHOWN_BOOT, id, SaveDataManager.GetInt(UseStatsManager.BOOT_COUNT));
            PopupBase.ShowPopup<PopupSpecialOffer>(PopupSpecialOffer.PREFAB_NAME).Init(offer);
        }

        /// <summary>
        /// An offer never shown has no cooldown to wait for.
        /// </summary>
        static bool CanShow(ProductSpecialOffer offer)
        {
            string id = offer.objectID;
            int shown = SaveDataManager.GetInt(BucketSpecialOffer.SHOWN_COUNT, id);
            return shown < offer.repeatCount && (shown == 0 ||
                (Date.GetEpochTimeMills() - SaveDataManager.GetLong(BucketSpecialOffer.SHOWN_TIMESTAMP, id) >= offer.cooldownTimer &&
                SaveDataManager.GetInt(UseStatsManager.SESSION_COUNT) - SaveDataManager.GetInt(BucketSpecialOffer.SHOWN_SESSION, id) >= offer.cooldownSessions &&
                SaveDataManager.GetInt(UseStatsManager.BOOT_COUNT) - SaveDataManager.GetInt(BucketSpecialOffer.SHOWN_BOOT, id) >= offer.cooldownBoots));
        }
    }
}
