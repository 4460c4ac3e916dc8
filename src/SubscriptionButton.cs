/*
 * Shows or hides a VIP subscription button and opens the subscription popup when pressed. The
 * button is visible only while subscriptions are enabled, none has been bought, and enough days
 * have passed since install. Visibility is recomputed in Awake and whenever products are fetched
 * or game settings update; both handlers are removed in OnDestroy.
 */
using UnityEngine;

using Evrario;
using Kanga.Utils;
using Core.Utils;
using Core.Audio;
using LanneVik;
using Evrario.Market;
using Core.Events;
using Core;

/// <summary>
/// Class to control the VIP offer button over in the corner....
/// </summary>
public class SubscriptionButton : BaseBehaviour
{
  const string BUTTON_POSITIVE = "BUTTON_POSITIVE";

  [SerializeField]
  private string m_location;    //Used for event tracking.

  //  PUBLIC API

  /// <summary>
  /// Called when the player presses this button
  /// </summary>
  public void OnSubscriptionsPressed()
  {
    Core.Analytics.Dispatcher.SendEvent("vip_pressed", "location", m_location);
    MonoSingleton<AudioManager>.Instance.PlayOneShot(BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX, 1f);
    PopupBase.ShowPopup<PopUpSubscription>("Prefabs/PopUps/PopUpSubscription", null);
  }

  //  UNITY FUNCTIONS

  protected override void Awake()
  {
    base.Awake();
    // Subscribing here rather than on enable keeps the handlers attached while the object is
    // inactive, so a later event can switch a hidden button back on.
    MarketEvents.ProductsFetched += HandleProductsFetched;
    KangaEvents.GameSettingsUpdated += HandleGameSettingsReceived;
    UpdateVisibility();
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    MarketEvents.ProductsFetched -= HandleProductsFetched;
    KangaEvents.GameSettingsUpdated -= HandleGameSettingsReceived;
  }

  //  INTERNAL

  private void HandleProductsFetched()
  {
    UpdateVisibility();
  }

  private void HandleGameSettingsReceived()
  {
    UpdateVisibility();
  }

  private void UpdateVisibility()
  {
    GameSettings settings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
    bool enabledOnServer = MonoSingleton<SubscriptionManager>.Instance.GetSubscriptionEnabled();
    bool purchased = MonoSingleton<ProductManager>.Instance.HasPurchasedSubscription();
    // With a threshold of 3, a player on day 2 since install fails this check and the button stays
    // hidden; on day 3 it can appear.
    bool showAfterLengthOfDays = MonoSingleton<UseStatsManager>.Instance.NumberOfDaysSinceInstallIgnoringTime() >= settings.subscriptionSettings.showSubscriptionButtonAfterXDays;
    gameObject.SetActive(enabledOnServer && !purchased && showAfterLengthOfDays);
  }
}
