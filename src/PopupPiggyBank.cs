using UnityEngine;
using UnityEngine.UI;

// Core
using Core;
using Core.Utils;
using Core.Analytics;
using Core.Audio;
using Core.Localisation;

// Evrario
using Evrario.Utils;
using Evrario.Market;
using LanneVik;

// Others
using System;

/// <summary>
/// Popup Piggy Bank : Class that handles the sale of the Piggy Bank
/// </summary>
public class PopupPiggyBank : PopupBase
{
    private const int NUMBER_OF_COINS_TO_SPAWN = 25;

    public const string PREFAB_NAME = "Prefabs/Popups/PopupPiggyBank";

    [SerializeField] private Text m_amount;
    [SerializeField] private Text m_price;
    [SerializeField] private Text m_multiplierText;
    [SerializeField] private GameObject m_multiplierBadge;

    private string m_productID;
    private Action m_collectedCallback;

    private BigInteger m_cash;

    private Vector3 MAIN_FISHERMAN_POS = new Vector3(0f, 1f, 0f);
    private float COIN_SPAWN_INTERVAL_TIME = 0.15f;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The store's product list can arrive after Configure has run, so the price and multiplier
        // are filled in again when it does. OnDestroy removes the handler from the static event.
        EvrarioEvents.InventoryItemsFetched += HandleItemsFetched;
    }

    /// <summary>
    /// Called when [destroy].
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        EvrarioEvents.InventoryItemsFetched -= HandleItemsFetched;
    }

    /// <summary>
    /// Handles the items fetched.
    /// </summary>
    private void HandleItemsFetched()
    {
        Product product = ProductManager.Instance.GetProduct(m_productID);

        // Wait for Localized string before set it, unless the price indicates the Unity Store was offline
        if (product != null && product.localizedPrice != "$0.01")
        {
            m_price.text = string.Format(TextManager.Get("PopupPiggyBank.BuyButton"), product.localizedPrice);
        }
        else
        {
            m_price.text = "-";
        }
        SetMultiplier();
    }

    /// <summary>
    /// Sets the multiplier.
    /// </summary>
    private void SetMultiplier()
    {
        int multiplier = Kitty.Instance.Multiplier;
        m_multiplierText.text = "x" + multiplier;
        // The text is set for every value, but the badge shows only when the multiplier is above
        // 1.
        m_multiplierBadge.gameObject.SetActive(multiplier > 1);
    }

    /// <summary>
    /// Shows the piggy bank.
    /// </summary>
    /// <param name="cash">The cash.</param>
    /// <param name="callback">The callback.</param>
    public static void Show(BigInteger cash, Action<int> callback = null)
    {
        if (!s_popUpActive)
        {
            AudioManager.Instance.PlayOneShot(AudioClips.PIGGY_BANK_PRESSED);
            PopupPiggyBank popUp = ShowPopup<PopupPiggyBank>(PREFAB_NAME, callback);
            SaveDataManager.SetLong("opened_piggy_bank_timestamp", Date.GetEpochTimeMills());
            popUp.Configure(cash);
            s_popUpActive = true;
        }
    }

    /// <summary>
    /// Guards Show against stacking popups. It is cleared only in CallCloseCallBack, so every path
    /// that closes this popup must go through that method, or later Show calls do nothing.
    /// </summary>
    private static bool s_popUpActive = false;

    /// <summary>
    /// Configure the specified cash amount.
    /// </summary>
    /// <param name="cash">Cash amount.</param>
    public void Configure(BigInteger cash)
    {
        m_cash = cash;
        m_amount.text = "$" + Kitty.Instance.GetStringAmount(m_cash, m_amount.fontSize, true);

        m_productID = IdleFishingProducts.GetPiggyBankProduct();
        Product product = ProductManager.Instance.GetProduct(m_productID);

        // Wait for Localized string before set it, unless the price indicates the Unity Store was offline
        if (product != null && product.localizedPrice != "$0.01")
        {
            m_price.text = string.Format(TextManager.Get("PopupPiggyBank.BuyButton"), product.localizedPrice);
        }
        else
        {
            m_price.text = "-";
        }
        SetMultiplier();

        Dispatcher.Param[] param = new Dispatcher.Param[]
        {
            new Dispatcher.Param("bigint_amount", m_cash.ToString()),
            new Dispatcher.Param("price", product != null ? (object)product.price : null),
        };

        Dispatcher.SendEvent("piggy_bank_shown", param);
    }

    /// <summary>
    /// Closes the "NO" when the buy the piggy bank button has been pressed.
    /// </summary>
    public void ClosePressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);
        CallCloseCallBack();
        Close();
    }

    /// <summary>
    /// Called when a purchase is pressed.
    /// </summary>
    public void OnPurchasePressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Offline, no purchase is attempted and this popup stays open beneath the notice.
            ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
        }
        else
        {
            ProductManager.Instance.BuyProduct(m_productID, OnPurchaseBankCallback);
        }
    }

    /// <summary>
    /// Called when a bank has been bought.
    /// </summary>
    /// <param name="product">Product.</param>
    /// <param name="result">Result.</param>
    private void OnPurchaseBankCallback(Product product, ProductManager.PurchaseResult result)
    {
        // Any other result leaves the popup open and the flag set, so the player can retry or
        // close.
        if (result == ProductManager.PurchaseResult.SUCCESS)
        {
            BuyBank();
            Close();
        }
    }

    /// <summary>
    /// Buys the bank.
    /// </summary>
    private void BuyBank() // Popup is closed with the function Close()
    {
        // Pays out the amount captured in Configure, the same figure the player was shown, before
        // the piggy bank is cleared.
        Kitty.Instance.AddToCash(m_cash, 0f);
        MoneyEarned.SpawnLoads(m_cash, MAIN_FISHERMAN_POS, NUMBER_OF_COINS_TO_SPAWN, COIN_SPAWN_INTERVAL_TIME, true);
        Kitty.Instance.ClearPiggyBankKitty();

        SaveDataManager.SetLong("buy_piggy_bank_timestamp", Date.GetEpochTimeMills());

        if (m_collectedCallback != null)
        {
            m_collectedCallback();
        }
        // Reached from the purchase path, so the close callback fires before the Close call in
        // OnPurchaseBankCallback.
        CallCloseCallBack();
    }

    private void CallCloseCallBack()
    {
        if (m_callback != null)
        {
            // The callback gets 0 whether the player closed the popup or bought the bank.
            m_callback(0);
        }
        s_popUpActive = false;
    }
}
