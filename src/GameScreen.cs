/*
 * Handles the home screen's buttons: each plays a click sound, then opens or closes the settings
 * panel, opens the missions popup or feedback, or starts a store action. Restoring purchases and
 * buying no-ads first check network reachability and show the no-connection popup when offline, so
 * the store is only called when some connection is reported. A successful no-ads purchase turns
 * banner ads off through the purchase callback.
 */
using Evrario.Market;
using Core.Audio;
using Core.Utils;
using LanneVik;

public class GameScreen : UI.Screen 
{
    private const string CROSS_PROMO_LOCATION = "StartScreen";

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_settings;

    [UnityEngine.SerializeField]
    private CrossPromotionAmbient m_crossPromotionAmbient;

    private bool m_started;

    protected override void Awake()
    {
        base.Awake();
        // The ambient cross-promotion is set up once in Awake with a fixed location name and a
        // second tag string.
        m_crossPromotionAmbient.Init(CROSS_PROMO_LOCATION, "home_screen");
    }

    protected override void Start()
    {
        // The boot interstitial is requested before the base Start runs.
        CrossPromotionInterstitialPopup.TryShowBootPromotionInterstitial();
        base.Start();
    }
        
    public void OnRestorePurchasesPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);

        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else
        {
            MonoSingleton<Evrario.Market.ProductManager>.Instance.RestorePurchases();
        }
    }

    public void OnNoAdsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);

        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else
        {

            // The result arrives later through OnPurchasedNoAds, not as a return value.
            MonoSingleton<Evrario.Market.ProductManager>.Instance.BuyNoAds(OnPurchasedNoAds);
        }
    }

    public void OnFeedbackPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        Core.Utils.RatePopUp.LeaveFeedback();
    }

    private void OnPurchasedNoAds(Product product, Evrario.Market.ProductManager.PurchaseResult result)
    {
        // Any result other than SUCCESS leaves banner ads as they are.
        if (result != Evrario.Market.ProductManager.PurchaseResult.SUCCESS)
        {
            return;
        }
        Core.Utils.MonoSingleton<Core.Ads.AdsManager>.Instance.EnableBannerAds(false);
    }

    public void OnSettingsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        m_settings.SetActive(true);
    }

    public void OnCloseSettingsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_NEGATIVE, AudioChannels.CHANNEL_SFX, 1f);
        m_settings.SetActive(false);
    }

    public void OnMissionsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.CHECKLIST_PRESSED, AudioChannels.CHANNEL_SFX, 1f);
        PopupBase.ShowPopup<MissionsPopup>("Prefabs/Popups/MissionsPopup");
    }
}
