using System;
using Core;
using Core.Ads;
using Core.Audio;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offered by Kitty when collecting online: takes the kitty as it is, or doubled or tripled after
/// a reward video. The result goes to Kitty's callback as (offer, amount, multiplier), the offer
/// being "none" or the ad location of the video watched.
/// </summary>
public class MoneyEarnedPopup : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/Popups/MoneyEarnedPopup";
    private const string NO_CONNECTION_PREFAB = "Prefabs/PopUps/PopUpNoConnection";

    [SerializeField] private Text m_amountText;
    [SerializeField] private Text m_doubleAmountText;
    [SerializeField] private Text m_tripleAmountText;

    private BigInteger m_amount;
    private Action<string, BigInteger, int> m_onCollected;

    public void Init(BigInteger amount, Action<string, BigInteger, int> onCollected)
    {
        m_amount = amount;
        m_onCollected = onCollected;

        Kitty kitty = MonoSingleton<Kitty>.Instance;
        m_amountText.text = "$" + kitty.GetStringAmount(amount, m_amountText.fontSize);
        m_doubleAmountText.text = "$" + kitty.GetStringAmount(amount * 2, m_doubleAmountText.fontSize);
        m_tripleAmountText.text = "$" + kitty.GetStringAmount(amount * 3, m_tripleAmountText.fontSize);
    }

    #region Buttons

    public void OnCollectPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        Collect("none", 1);
    }

    public void OnDoublePressed()
    {
        WatchVideo(AdLocations.MONEY_EARNED_DOUBLE, 2);
    }

    public void OnTriplePressed()
    {
        WatchVideo(AdLocations.MONEY_EARNED_TRIPLE, 3);
    }

    /// <summary>
    /// Leaves the kitty uncollected.
    /// </summary>
    public void OnClosePressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_NEGATIVE, AudioChannels.CHANNEL_SFX, 1f);
        Close();
    }

    #endregion

    /// <summary>
    /// Only a video watched to the end collects; otherwise the popup stays open.
    /// </summary>
    private void WatchVideo(string location, int multiplier)
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
        AdsManager ads = MonoSingleton<AdsManager>.Instance;
        if (ads.CanShowUserRequestedAd(location))
        {
            ads.ShowUserRequestedAd(result =>
            {
                if (result == AdsManager.VideoResult.Finished)
                {
                    Collect(location, multiplier);
                }
            }, location);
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

    private void Collect(string offer, int multiplier)
    {
        m_onCollected(offer, m_amount, multiplier);
        Close();
    }
}
