/*
 * Counts app starts for the cross-promotion limits, loads the server's locations and ads, and
 * builds each location's settings on demand. Init bumps two start counters, resets the session's
 * interstitial flag and queues both fetches. Each arrival, cached or live, replaces its list and
 * empties m_locations, so GetLocationSettings rebuilds from the current lists.
 */
using System.Collections;
using System.Collections.Generic;

using Core.Utils;
using LanneVik;

namespace Evrario
{
    /// <summary>
    /// The cross-promotion locations and their ads, from the server. Also counts app starts for
    /// the locations' limits, the boot interstitial's and the banner's.
    /// </summary>
    public class CrossPromotionManager : MonoSingleton<CrossPromotionManager>
    {
        List<CrossPromotionLocationInfo> m_locationInfos = new List<CrossPromotionLocationInfo>();
        List<CrossPromotionAd> m_ads = new List<CrossPromotionAd>();
        Dictionary<string, CrossPromotionLocation> m_locations = new Dictionary<string, CrossPromotionLocation>();

        #region Initialize

        protected override void Init()
        {
            CountStart(BucketCrossPromotion.CROSSPROMO_BOOT_COUNTER, BucketCrossPromotion.CROSSPROMO_BOOT_FIRST);
            CountStart(BucketCrossPromotion.CROSSPROMO_ADD_COUNTER, BucketCrossPromotion.CROSSPROMO_ADD_FIRST);
            SaveDataManager.SetBool(BucketCrossPromotion.INTERSTITITAL_SHOWN_THIS_SESSION, false);

            Fetch("cross_promotion_locations", response => m_locationInfos = response.GetHits<CrossPromotionLocationInfo>());
            Fetch("cross_promotion_ads", response => m_ads = response.GetHits<CrossPromotionAd>());
        }

        static void CountStart(string counterKey, string firstKey)
        {
            SaveDataManager.SetInt(counterKey, SaveDataManager.GetInt(counterKey) + 1);
            // The first-start time is written only while it reads 0, so later starts keep the
            // earliest one.
            if (SaveDataManager.GetLong(firstKey) == 0)
            {
                SaveDataManager.SetLong(firstKey, Date.GetEpochTimeMills());
            }
        }

        void Fetch(string endpoint, System.Action<ResponseObjectHandler> received)
        {
            var request = new Request()
            {
                method = "GET",
                endpoint = endpoint,
                cacheToDisk = true,
                onlyUseCache = false
            };

            System.Action<ResponseObjectHandler> handler = response =>
            {
                received(response);
                // Settings built earlier hold the old lists, so clearing them makes the next
                // lookup rebuild from this answer.
                m_locations.Clear();
            };
            // The empty group keeps the two fetches from replacing each other. One handler takes
            // both the cached and the live answer, and errors are ignored.
            MonoSingleton<Server>.Instance.QueueRequest(request, string.Empty, error => { }, handler, handler);
        }

        #endregion

        /// <summary>
        /// Null for a location the server does not list.
        /// </summary>
        public CrossPromotionLocation GetLocationSettings(string location)
        {
            CrossPromotionLocation settings;
            if (!m_locations.TryGetValue(location, out settings))
            {
                CrossPromotionLocationInfo info = m_locationInfos.Find(candidate => candidate.name == location);
                if (info == null)
                {
                    // Nothing is stored for a missing location, so a later answer that lists it is
                    // found then.
                    return null;
                }

                // Only active ads of this location, sorted by adIndex; for example, indexes 3, 1,
                // 2 become 1, 2, 3.
                List<CrossPromotionAd> ads = m_ads.FindAll(ad => ad.locationId == info.objectID && ad.status == "active");
                ads.Sort((a, b) => a.adIndex.CompareTo(b.adIndex));
                settings = new CrossPromotionLocation(info, ads);
                // Kept until the next fetch arrival clears m_locations.
                m_locations.Add(location, settings);
            }
            return settings;
        }
    }
}
