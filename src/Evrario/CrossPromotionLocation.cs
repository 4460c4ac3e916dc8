using System.Collections.Generic;

using Core.Utils;
using LanneVik;

namespace Evrario
{
    /// <summary>
    /// A location's ads, in order, and its display limits, from the location's custom settings:
    /// "boots_between" app starts must pass between two shows, and "time_before_ms" must have
    /// passed since the first start before the first one (both 0 when absent).
    /// </summary>
    public class CrossPromotionLocation
    {
        const string SETTING_BOOTS_BETWEEN = "boots_between";
        const string SETTING_TIME_BEFORE = "time_before_ms";

        CrossPromotionLocationInfo m_info;
        List<CrossPromotionAd> m_ads;

        public CrossPromotionLocation(CrossPromotionLocationInfo info, List<CrossPromotionAd> ads)
        {
            m_info = info;
            m_ads = ads;
        }

        public bool CanShow()
        {
            return m_info.showAds && m_ads.Count > 0;
        }

        public bool CanShow_BootsBetween()
        {
            int boots = SaveDataManager.GetInt(BucketCrossPromotion.CROSSPROMO_ADD_COUNTER);
            int lastShownBoot = SaveDataManager.GetInt(BucketCrossPromotion.CROSSPROMO_ADD_COUNTER, m_info.name, -1);
            return lastShownBoot < 0 || boots - lastShownBoot >= GetSetting(SETTING_BOOTS_BETWEEN);
        }

        public bool CanShow_TimeBefore()
        {
            long firstBoot = SaveDataManager.GetLong(BucketCrossPromotion.CROSSPROMO_ADD_FIRST);
            return Date.GetEpochTimeMills() - firstBoot >= GetSetting(SETTING_TIME_BEFORE);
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

            int index = SaveDataManager.GetInt(BucketCrossPromotion.PROMOTION_INDEX, m_info.name) % m_ads.Count;
            SaveDataManager.SetInt(BucketCrossPromotion.PROMOTION_INDEX, m_info.name, index + 1);
            SaveDataManager.SetInt(BucketCrossPromotion.CROSSPROMO_ADD_COUNTER, m_info.name, SaveDataManager.GetInt(BucketCrossPromotion.CROSSPROMO_ADD_COUNTER));
            return m_ads[index];
        }

        long GetSetting(string key)
        {
            object value = m_info.customSettings != null ? m_info.customSettings[key] : null;
            return value != null ? System.Convert.ToInt64(value) : 0;
        }
    }
}
