using Core.Events;
using Evrario;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Full-screen cross-promotion shown at boot when the server's settings for LOCATION allow it.
    /// Opening and closing it raise the cross-promotion ad events, so timers pause meanwhile.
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
            if (settings != null && settings.CanShow() && settings.CanShow_BootsBetween() && settings.CanShow_TimeBefore())
            {
                ShowPopup<CrossPromotionInterstitialPopup>(PREFAB_NAME);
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
