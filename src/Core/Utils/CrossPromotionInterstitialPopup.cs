using Core.Events;
using Evrario;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Full-screen cross-promotion shown at boot, once an app start, when the server's settings for
    /// LOCATION allow it; it keeps when it was shown, and plays the location's next ad on its
    /// CrossPromotion, which counts the show for the location's limits. Opening and closing it
    /// raise the cross-promotion ad events, so timers pause meanwhile.
    /// </summary>
    public class CrossPromotionInterstitialPopup : PopupBase
    {
        public const string PREFAB_NAME = "Prefabs/PopUps/CrossPromotionInterstitialPopup";
        public const string LOCATION = "boot_interstitial";

        public static void TryShowBootPromotionInterstitial()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            CrossPromotionLocation settings = MonoSingleton<CrossPromotionManager>.Instance.GetLocationSettings(LOCATION);
            if (settings != null && !SaveDataManager.GetBool(BucketCrossPromotion.INTERSTITITAL_SHOWN_THIS_SESSION)
                && settings.CanShow() && settings.CanShow_BootsBetween() && settings.CanShow_TimeBefore())
            {
                CrossPromotion promotion = ShowPopup<CrossPromotionInterstitialPopup>(PREFAB_NAME).GetComponent<CrossPromotion>();
                promotion.Initialize(LOCATION, null);
                promotion.PlayAd(null, null, true);
                SaveDataManager.SetLong(BucketCrossPromotion.INTERSTITITAL_SHOWN_TIMESTAMP, Date.GetEpochTimeMills());
                SaveDataManager.SetBool(BucketCrossPromotion.INTERSTITITAL_SHOWN_THIS_SESSION, true);
                AdEvents.SendCrossPromotionAdStartedShow();
            }
        }

        /// <summary>
        /// The popup's close button.
        /// </summary>
        public void OnClosePressed()
        {
            Close();
            AdEvents.SendCrossPromotionAdShown(LOCATION);
        }
    }
}
