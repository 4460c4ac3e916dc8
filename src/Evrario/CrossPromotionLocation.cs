using System.Collections.Generic;

using Core.Utils;
using LanneVik;

namespace Evrario
{
    /// <summary>
    /// A location's ads, in order, and its display limits, from the location's custom settings:
    /// "boots_between" app starts must pass between two shows, and "time_before_ms" must have
    /// passed since the first start before the first one (both 0 when absent). The boot
    /// interstitial counts app starts under its own keys, the other locations under the banner's.
    /// With daily_reset the ads start over from the first on a new day.
    /// </summary>
    public class CrossPromotionLocation
    {
        const string SETTING_BOOTS_BETWEEN = "boots_between";
        const string SETTING_TIME_BEFORE = "time_before_ms";

        CrossPromotionLocationInfo m_info;
        List<CrossPromotionAd> m_ads;
        string m_counterKey;
        string m_firstKey;

        public CrossPromotionLocation(CrossPromotionLocationInfo info, List<CrossPromotionAd> ads)
        {
            m_info = info;
            m_ads = ads;
            bool boot = info.name == CrossPromotionInterstitialPopup.LOCATION;
            m_counterKey = boot ? BucketCrossPromotion.CROSSPROMO_BOOT_COUNTER : BucketCrossPromotion.CROSSPROMO_ADD_COUNTER;
            m_firstKey = boot ? BucketCrossPromotion.CROSSPROMO_BOOT_FIRST : BucketCrossPromotion.CROSSPROMO_ADD_FIRST;
        }

        public bool CanShow()
        {
            return m_info.showAds && m_ads.Count > 0;
        }

        public bool CanShow_BootsBetween()
        {
            int boots = SaveDataManager.GetInt(m_counterKey);
            int lastShownBoot = SaveDataManager.GetInt(m_counterKey, m_info.name, -1);
            return lastShownBoot < 0 || boots - lastShownBoot >= m_info.GetIntParam(SETTING_BOOTS_BETWEEN);
        }

        public bool CanShow_TimeBefore()
        {
            long firstBoot = SaveDataManager.GetLong(m_firstKey);
            return Date.GetEpochTimeMills() - firstBoot >= m_info.GetIntParam(SETTING_TIME_BEFORE);
        }

        /// <summary>
        /// The next ad in turn (null when there is none); it counts as shown in this app start.
        /// </summary>
        public CrossPromotionAd ShowNextAd()
        {
            if (m_ads.Count == 0)
            {
                return null;
            }

            int today = (int)(Date.GetEpochTimeMills() / Date.MS_IN_DAYS);
            if (m_info.dailyReset && SaveDataManager.GetInt(BucketCrossPromotion.PROMOTION_DAY, m_info.name) != today)
            {
                SaveDataManager.SetInt(BucketCrossPromotion.PROMOTION_DAY, m_info.name, today);
                SaveDataManager.SetInt(BucketCrossPromotion.PROMOTION_INDEX, m_info.name, 0);
            }
            int index = SaveDataManager.GetInt(BucketCrossPromotion.PROMOTION_INDEX, m_info.name) % m_ads.Count;
            SaveDataManager.SetInt(BucketCrossPromotion.PROMOTION_INDEX, m_info.name, index + 1);
            SaveDataManager.SetInt(m_counterKey, m_info.name, SaveDataManager.GetInt(m_counterKey));
            return m_ads[index];
        }
    }
}
