/// <summary>
/// Acts as a static, project-wide event hub: a sender calls a Send method, which raises the
/// matching static event so subscribers can react without holding a reference to the sender. Each
/// Send method raises its event through the null-conditional operator, so calling it with no
/// subscribers does nothing. Handlers run synchronously on the caller's thread in subscription
/// order, and an exception thrown by one handler propagates back to the sender and skips the
/// handlers after it. Because the events are static, they keep subscribers reachable until those
/// subscribers unsubscribe.
/// </summary>
public class GameEvents
{
    /// <summary>
    /// Shared signature for every event here that carries no data.
    /// </summary>
    public delegate void GenericEvent();
    public delegate void LimitedOfferEvent(FlyingSpecialOffer.OfferType offer);

    public delegate void BoolEvent(bool boolean);
    /// <summary>
    /// Passes the boost asset together with its active flag.
    /// </summary>
    public delegate void PowerUpActivatedEvent(BoostScriptable boost, bool active);
    public delegate void UpgradePurchasedEvent(UpgradeId type);
    public delegate void WiggleEvent(int tabId, bool jiggle);
    public delegate void PrePauseEvent(bool pause);


    /// <summary>
    /// Handlers receive the upgrade id exactly as it was passed to SendUpgradePurchasedEvent.
    /// </summary>
    public static event UpgradePurchasedEvent UpgradePurchased;
    public static void SendUpgradePurchasedEvent(UpgradeId type)
    {
        UpgradePurchased?.Invoke(type);
    }

    /// <summary>
    /// Uses the same delegate type as UpgradePurchased, so one handler method can subscribe to both
    /// events.
    /// </summary>
    public static event UpgradePurchasedEvent UpgradeInitialised;
    public static void SendUpgradeInitialisedEvent(UpgradeId type)
    {
        UpgradeInitialised?.Invoke(type);
    }

    public static event PowerUpActivatedEvent BoostActivated;
    public static void SendPowerUpActivated(BoostScriptable boost, bool active)
    {
        BoostActivated?.Invoke(boost, active);
    }

    public static event GenericEvent LevelUp;
    public static void SendLevelUpEvent()
    {
        LevelUp?.Invoke();
    }

    public static event GenericEvent MoreCash;
    public static void SendMoreCashEvent()
    {
        MoreCash?.Invoke();
    }

    public static event GenericEvent ScreenTapped;
    public static void SendScreenTapped()
    {
        ScreenTapped?.Invoke();
    }

    public static event GenericEvent CashSpent;
    public static void SendCashSpentEvent()
    {
        CashSpent?.Invoke();
    }

    public static event GenericEvent PrestigeReset;

    public static void SendPrestigeResetEvent()
    {
        PrestigeReset?.Invoke();
    }

    public static event GenericEvent SpeedChanged;

    public static void SendSpeedChangedEvent()
    {
        SpeedChanged?.Invoke();
    }

    public static event GenericEvent UpgradesReset;

    public static void SendUpgradesResetEvent()
    {
        UpgradesReset?.Invoke();
    }

    public static event GenericEvent UpdatedUpgrades;

    public static void SendUpdatedUpgradesEvent()
    {
        UpdatedUpgrades?.Invoke();
    }

    /// <summary>
    /// Carries the flag given to SendPrePauseEvent unchanged to every handler.
    /// </summary>
    public static event PrePauseEvent PrePause;

    public static void SendPrePauseEvent(bool pause)
    {
        PrePause?.Invoke(pause);
    }

    public static event GenericEvent ChangedTheme;

    public static void SendChangedThemeEvent()
    {
        ChangedTheme?.Invoke();
    }

    public static event GenericEvent ReadyToLevelUp;

    public static void SendReadyToLevelUpEvent()
    {
        ReadyToLevelUp?.Invoke();
    }

    /// <summary>
    /// Handlers receive the tab index and the jiggle flag exactly as the sender passed them.
    /// </summary>
    public static event WiggleEvent TabWiggle;

    public static void SendTabWiggleEvent(int tabId, bool jiggle)
    {
        TabWiggle?.Invoke(tabId, jiggle);
    }

    public static event GenericEvent KittyInitialized;

    public static void SendKittyInitializedEvent()
    {
        KittyInitialized?.Invoke();
    }

    public static event GenericEvent UpgradeAvailable;

    public static void SendUpgradeAvailableEvent()
    {
        UpgradeAvailable?.Invoke();
    }

    public static event GenericEvent FTUEFinished;

    public static void SendFTUEFinishedEvent()
    {
        FTUEFinished?.Invoke();
    }

    /// <summary>
    /// The started and finished events share one delegate type, so a handler can subscribe to both
    /// and tell offers apart by the OfferType argument.
    /// </summary>
    public static event LimitedOfferEvent LimitedOfferStarted;

    public static void SendLimitedOfferStartedEvent(FlyingSpecialOffer.OfferType offer)
    {
        LimitedOfferStarted?.Invoke(offer);
    }

    public static event LimitedOfferEvent LimitedOfferFinished;

    public static void SendLimitedOfferFinishedEvent(FlyingSpecialOffer.OfferType offer)
    {
        LimitedOfferFinished?.Invoke(offer);
    }

}
