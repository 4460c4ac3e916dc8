/*
 * Shows one in-app product as a shop cell, with its title, image and localized price taken from a
 * ShopScriptable. Purchase state decides whether the bought or normal animation plays and whether
 * the button can be pressed. ProductsFetched redraws that state on Awake, at the end of Configure,
 * and whenever the market reports fetched products. A successful purchase callback switches the
 * cell to its bought state directly.
 */
using Core.Analytics;
using Core.Events;
using Core.Localisation;
using Core.Utils;
using IdleFishingServerObjects;
using Evrario;
using Evrario.Market;
using Evrario.Utils;
using Core.Audio;
using LanneVik;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class ShopCell : BaseBehaviour
{
    private const string ANIM_SHOPCELLNORMALSTATE = "ShopCellNormalState";
    private const string ANIM_SHOPCELLBOUGHTSTATE = "ShopCellBoughtState";

    [SerializeField] private Button m_button;
    [SerializeField] private Text m_title;
    [SerializeField] private Text m_description;
    [SerializeField] private Image m_image;
    [SerializeField] private UIAnimator m_animator;

    private Product m_product;

    protected override void Awake()
    {
        base.Awake();

        // Subscribed here and removed in OnDestroy. The immediate call draws the state before
        // Configure has set m_product.
        MarketEvents.ProductsFetched += ProductsFetched;
        ProductsFetched();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        MarketEvents.ProductsFetched -= ProductsFetched;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Only the animation is refreshed here; the button's interactability stays as
        // ProductsFetched or the purchase callback last set it.
        var hasPurchased = InventoryItemManager.Instance.HasPurchasedProduct(m_product);

        if (hasPurchased)
        {
            m_animator.PlayAnimation(ANIM_SHOPCELLBOUGHTSTATE);
        }
        else
        {
            m_animator.PlayAnimation(ANIM_SHOPCELLNORMALSTATE);
        }
    }

    public void Configure(ShopScriptable scriptable)
    {
        m_product = IdleFishingProducts.GetProduct(scriptable.productID);
        
        m_title.text = TextManager.Get(scriptable.nameKey);

        // A missing product, or a price of exactly "$0.01", shows "-" instead of a price.
        if ((m_product!=null) && (m_product.localizedPrice != "$0.01"))
        {
            m_description.text = m_product.localizedPrice;
        }
        else
        {
            m_description.text = "-";
        }

        m_image.sprite = scriptable.image;

        ProductsFetched();
    }

    public void OnCellPressed()
    {
        // With no network, a no-connection popup is shown and no purchase is attempted.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, AudioChannels.CHANNEL_SFX);
            ProductManager.Instance.BuyProduct(m_product, OnPurchasedProduct);
        }
    }

    private void ProductsFetched()
    {
        var hasPurchased = InventoryItemManager.Instance.HasPurchasedProduct(m_product);

        if (hasPurchased)
        {
            m_animator.PlayAnimation(ANIM_SHOPCELLBOUGHTSTATE);
            m_button.interactable = false;
        }
        else
        {
            m_animator.PlayAnimation(ANIM_SHOPCELLNORMALSTATE);
            m_button.interactable = true;
        }

        if ((m_product != null) && (m_product.localizedPrice != "$0.01"))
        {
            m_description.text = m_product.localizedPrice;
        }
        else
        {
            m_description.text = "-";
        }
    }

    private void OnPurchasedProduct(Product product, ProductManager.PurchaseResult result)
    {
        // Only SUCCESS changes the cell; any other result leaves it pressable.
        if (result == ProductManager.PurchaseResult.SUCCESS)
        {
            m_button.interactable = false;
            m_animator.PlayAnimation(ANIM_SHOPCELLBOUGHTSTATE);
        }
    }
}
