/*
 * Drives one inventory grid cell. Config stores the item, fetches its display data from
 * InventoryItemThemeManager and fills the title and image. It then works out the cell's visual
 * state and wires the cell's notification badge. The private SetState picks locked, unlocked or
 * equipped from ownership and the saved equipped-item records, and each Set* method toggles the
 * same overlays, title and equip button. A press acts only in the unlocked state: it either equips
 * at once or first offers a rewarded video, and equipping goes through the theme manager and
 * raises an item-equipped UI event.
 */
using Core.Ads;
using Core.Analytics;
using Core.Events;
using Core.Localisation;
using Core.States;
using Core.Utils;
using LanneVik;
using Evrario;
using Evrario.Market;
using Kanga.UI;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemCellBase : BaseBehaviour
{      
    private const string INVENTORY = "inventory";
    private const string CUSTOMISE_SCREEN_EQUIP_REWARD_AD = "customise_screen_equip_reward_ad";
    [SerializeField] private GameObject m_unlockedOverlay;
    [SerializeField] private GameObject m_equippedOverlay;
    [SerializeField] protected GameObject m_titleLockedImage;
    [SerializeField] private GameObject m_equipButtonVideoIcon;
    [SerializeField] protected GameObject m_equipButton;
    [SerializeField] protected Text m_title;
    [SerializeField] protected Image m_image;

    /// <summary>
    /// Starts at LOCKED, the enum's zero value, so a press before Config does nothing.
    /// </summary>
    private CellState m_state;
    private InventoryItem m_item;
    /// <summary>
    /// Null when the theme manager has no entry for the item's clientID; then Config leaves the
    /// title and image unchanged and SetState changes nothing.
    /// </summary>
    private InventoryItemAccessor m_itemInfo;
    /// <summary>
    /// When true and the no-ads product is not owned, an unlocked cell shows the video icon and a
    /// press tries a rewarded ad before equipping.
    /// </summary>
    private bool m_watchVideoToEquip;

    public enum CellState
    {
        LOCKED,
        UNLOCKED,
        EQUIPPED,
        REWARD,
        NUM
    }

    /// <summary>
    /// Must run before the cell is used, because every later step reads m_item and m_itemInfo set
    /// here. A null item skips the lookup, so m_itemInfo keeps whatever an earlier Config set.
    /// </summary>
    public virtual void Config(InventoryItem item, bool watchVideoToEquip = false)
    {
        m_item = item;
        m_watchVideoToEquip = watchVideoToEquip;
        if (item != null)
        {
            m_itemInfo = InventoryItemThemeManager.Instance.GetItemInformation(item);
            if (m_itemInfo != null)
            {
                m_title.text = TextManager.Get(m_itemInfo.localisationKey);
                m_image.sprite = m_itemInfo.displayImage;
            }
        }

        SetState();
        SetNotificationWidget();
    }

    protected override void Start()
    {
        base.Start();
    }

    private void SetNotificationWidget()
    {
        Core.Notifications.NotificationWidget widget = GetComponentInChildren<Core.Notifications.NotificationWidget>();
        if (widget != null && m_item != null)
        {
            // The notification is keyed by the item's clientID under the "inventory" group.
            widget.Configure(new Core.Notifications.Notification[1]{new Core.Notifications.Notification(m_item.clientID, INVENTORY)}, false);
        }
    }

    private bool IsItemUnlocked(InventoryItem item)
    {
        return MonoSingleton<InventoryItemManager>.Instance.GetPlayerOwnsInventoryItem(item);
    }


    /// <summary>
    /// Only UNLOCKED reacts; locked and equipped cells ignore presses, and REWARD has no case so it
    /// ignores them too.
    /// </summary>
    public void OnCellPressed()
    {
        switch (m_state)
        {
            case CellState.LOCKED:
                break;
            case CellState.UNLOCKED:
                CheckRewardVideoToEquip();
                break;
            case CellState.EQUIPPED:
                break;
        }
    }

    protected virtual void SetLocked()
    {
        SetState(CellState.LOCKED);

        m_unlockedOverlay.SetActive(true);
        m_equippedOverlay.SetActive(false);
        m_titleLockedImage.SetActive(true);
        m_title.gameObject.SetActive(false);
        if (m_equipButton != null)
        {
            m_equipButton.SetActive(false);
        }

        // Locked cells keep the sprite's colour but drop to 30% opacity; unlocked and equipped
        // restore full opacity, while SetRewardScreen leaves alpha as it was.
        m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, 0.3f);
    }

    protected virtual void SetUnlocked()
    {
        SetState(CellState.UNLOCKED);

        m_unlockedOverlay.SetActive(false);
        m_equippedOverlay.SetActive(false);
        m_titleLockedImage.SetActive(false);
        m_title.gameObject.SetActive(true);
        if (m_equipButton != null)
        {
            m_equipButton.SetActive(true);
        }

        m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, 1f);

        bool userPurchaseAdsInactive = false;

        // Check for purchase of remove ads product
        userPurchaseAdsInactive = MonoSingleton<ProductManager>.Instance.HasPurchasedNoAds();

        // The icon ignores network reachability, whereas CheckRewardVideoToEquip also requires a
        // connection before it tries an ad.
        if (m_watchVideoToEquip && !userPurchaseAdsInactive)
        {
            if (m_equipButtonVideoIcon != null)
            {
                m_equipButtonVideoIcon.SetActive(true);
            }
        }
        else if (m_equipButtonVideoIcon != null)
        {
            m_equipButtonVideoIcon.SetActive(false);
        }
    }
    
    protected virtual void SetEquipped()
    {
        SetState(CellState.EQUIPPED);

        m_unlockedOverlay.SetActive(false);
        m_equippedOverlay.SetActive(true);
        m_titleLockedImage.SetActive(false);
        m_title.gameObject.SetActive(true);
        if (m_equipButton != null)
        {
            m_equipButton.SetActive(false);
        }

        m_image.color = new Color(m_image.color.r, m_image.color.g, m_image.color.b, 1f);
    }

    /// <summary>
    /// Unlike the other Set* methods, this leaves the image alpha and the video icon untouched.
    /// </summary>
    protected virtual void SetRewardScreen()
    {
        SetState(CellState.REWARD);

        m_unlockedOverlay.SetActive(false);
        m_equippedOverlay.SetActive(false);
        m_titleLockedImage.SetActive(false);
        m_title.gameObject.SetActive(true);
        if (m_equipButton != null)
        {
            m_equipButton.SetActive(false);
        }
    }

    public CellState GetState()
    {
        return m_state;
    }

    /// <summary>
    /// Only records the state; the overlays change only through the Set* methods and the private
    /// SetState.
    /// </summary>
    public void SetState(CellState state)
    {
        m_state = state;
    }

    private void CheckRewardVideoToEquip()
    {
        bool userPurchaseAdsInactive = false;

        // Check for purchase of remove ads product
        userPurchaseAdsInactive = MonoSingleton<ProductManager>.Instance.HasPurchasedNoAds();

        bool hasInternet = Application.internetReachability != NetworkReachability.NotReachable;

        // An ad is tried only when all three hold: video required, no-ads not bought, and a
        // network connection. Otherwise, or when AdsManager reports no ad can be shown, the item
        // is equipped directly, so the press still equips.
        if (m_watchVideoToEquip && !userPurchaseAdsInactive && hasInternet)
        {
            if (MonoSingleton<AdsManager>.Instance.CanShowUserRequestedAd(CUSTOMISE_SCREEN_EQUIP_REWARD_AD))
            {
                MonoSingleton<AdsManager>.Instance.ShowUserRequestedAd(OnVideoToEquipAdFinished, CUSTOMISE_SCREEN_EQUIP_REWARD_AD);
            }
            else
            {
                EquipItem();
            }
        }
        else
        {
            EquipItem();
        }
    }

    /// <summary>
    /// Finished and Failed (and any other result) both equip; only Skipped leaves the item
    /// unequipped and the cell unlocked.
    /// </summary>
    void OnVideoToEquipAdFinished(AdsManager.VideoResult result)
    {
        switch (result)
        {
            case AdsManager.VideoResult.Finished:
                EquipItem();
                break;
            case AdsManager.VideoResult.Skipped:
                break;
            case AdsManager.VideoResult.Failed:
            default:
                EquipItem();
                break;
        }
    }

    /// <summary>
    /// Marks this cell EQUIPPED without redrawing its overlays; other cells in the same category
    /// keep their old state until Refresh is called on them.
    /// </summary>
    private void EquipItem()
    {
        MonoSingleton<InventoryItemThemeManager>.Instance.EquipItem(m_item);
        SetState(CellState.EQUIPPED);
        UIEvents.SendItemEquipped(m_itemInfo);
    }

    public void Refresh()
    {
        SetState();
    }

    /// <summary>
    /// With no accessor, the state and visuals stay as they were.
    /// </summary>
    private void SetState()
    {
        if (m_itemInfo != null)
        {
            // Non-default items must be owned before they can count as unlocked or equipped;
            // ownership comes from InventoryItemManager.
            if (!m_itemInfo.isDefault)
            {
                bool unlocked = false;
                unlocked = IsItemUnlocked(m_item);
                if (unlocked)
                {
                    bool theCurrentTheme = MonoSingleton<InventoryItemThemeManager>.Instance.IsItemEquipped(m_item);
                    if (theCurrentTheme)
                    {
                        SetEquipped();
                    }
                    else
                    {
                        SetUnlocked();
                    }

                }
                else
                {
                    SetLocked();
                }
            }
            else
            {
                bool theCurrentTheme = MonoSingleton<InventoryItemThemeManager>.Instance.IsItemEquipped(m_item);
                if (theCurrentTheme)
                {
                    SetEquipped();
                }
                else
                {
                    // A default item counts as equipped when nothing is recorded for its category,
                    // such as a fresh save with no entries. Once another item in that category is
                    // recorded, the default shows as unlocked.
                    bool inData = MonoSingleton<InventoryItemThemeManager>.Instance.IsDataForCategory(m_item);
                    if (!inData)
                    {
                        SetEquipped();
                    }
                    else
                    {
                        SetUnlocked();
                    }
                }
            }
        }
    }
}
